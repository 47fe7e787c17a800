/*
 * Store-neutral data types that the IAP systems fill in and report: products, transactions and
 * lists of each, with ToString overrides for logging.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
	public enum PurchaseResult { Succeeded, Cancelled, Failed }

	public class Product
	{
		public string id;
		public string title;
		public string description;
		public string price;
		public string currencySymbol;
		public string currencyCode;
		public string formattedPrice;
		/// <summary>
		/// These nullable fields stay null unless a store sets them; GoogleV2IAP sets purchaseState
		/// to 0 for owned products.
		/// </summary>
		public bool? isConsumable;
		public int? purchaseState;
		
		public override string ToString ()
		{
			return string.Format ("[IAP.Product {0} {1} {2} {3} {4} {5} {6} {7}]", id, title, description, price, currencySymbol, currencyCode, formattedPrice, isConsumable);
		}
	}
	
	public class Transaction
	{
		public string productId;
		public string transactionId;
		public int quantity;
		public string receipt;


		public override string ToString ()
		{
			// The order here puts receipt before quantity.
			return string.Format ("[IAP.Transaction {0} {1} {2} {3}]", productId, transactionId, receipt, quantity);
		}
	}
	
	public class ProductList : List<Product>
	{
		public override string ToString ()
		{
			// Each item is wrapped in spaces, so two products give "[IAP.ProductList [..]  [..] ]"
			// and an empty list gives "[IAP.ProductList]".
			string s    = "[IAP.ProductList";
			
			foreach(Product p in this)
			{
				s       += string.Format(" {0} ", p);
			}
			
			s           += "]";
			
			return s;
		}
	}
	
	public class TransactionList : List<Transaction>
	{
		public override string ToString ()
		{
			string s    = "[IAP.TransactionList";
			
			foreach(Transaction t in this)
			{
				s       += string.Format(" {0} ", t);
			}
			
			s           += "]";
			
			return s;
		}
	}

}
