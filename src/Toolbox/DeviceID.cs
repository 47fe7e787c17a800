using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Toolbox
{
	//
	// Class for managing device identifiers.
	//
	public static class DeviceID
	{
		private static string _id = null;
			
		static DeviceID()
		{
			MacAddresses = new List<object>();		// Create new list.
#if UNITY_ANDROID
			FindID();
#endif
		}
			
		public static string GetID()
		{
			return _id;
		}

#if UNITY_ANDROID
		private static void FindID()
		{
			AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
			_id = secure.CallStatic<string>("getString", contentResolver, "android_id");
		}
#endif

		//
		// Return a list of active mac addresses.
		//
		public static string GetActiveMACAddresses()
		{
			// Clear List.
			MacAddresses.Clear();

			// Find all mac addresses.
			NetworkInterface[] NI_s = NetworkInterface.GetAllNetworkInterfaces();

			foreach (var NI in NI_s)
			{
				PhysicalAddress PA = NI.GetPhysicalAddress();
				
				byte[] bytes = PA.GetAddressBytes();
				
				string MyMACaddress = null;
				for (int count = 0; count < bytes.Length; count++)
				{
					MyMACaddress += string.Format("{0}", bytes[ count].ToString("X2"));
					
					if ( count != bytes.Length-1 )
					{
						MyMACaddress += ":";
					}
				}
				
				if ( bytes.Length > 0 )
				{
					SHA1 sha = new SHA1CryptoServiceProvider();
						
					byte[] HashMatch = sha.ComputeHash(Encoding.UTF8.GetBytes(MyMACaddress.ToUpper()));
					string HashString = string.Empty;
					
					for (int Count = 0; Count < HashMatch.Length; Count++)
					{
						HashString += HashMatch[Count].ToString ("X2");
					}

					string FinalAddress = HashString.ToString();
					MacAddresses.Add(FinalAddress);
				}
			}
			
			m_currentMacAddress = 0;	// Initialise the current mac address count.
			
			if (MacAddresses.Count == 0)
				return string.Empty;
			
			return MacAddresses[0].ToString();
		}
		
		//
		// Return the next mac address.
		//
		public static string GetNextMacAddress()
		{
			// Increment the current mac address count.
			m_currentMacAddress++;
		
			if ( m_currentMacAddress >= MacAddresses.Count )
			{
				return string.Empty;
			}
		
			return MacAddresses[m_currentMacAddress].ToString();
		}
		
		public static List<object> MacAddresses;
		public static int m_currentMacAddress;
	}
}
