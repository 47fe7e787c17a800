/*
 * Restores earlier store purchases and consumes the consumable ones. Start registers
 * OnRestorePurchases and AreWeReadyToRestore with GoogleV2IAP and creates the shared pending list
 * tList. On a successful restore, the coin-doubler and remove-ads products are applied to
 * PlayerProgress, and every other product id is queued in tList with thingsToConsume raised. The
 * next Update copies the queued ids into an array and sends them to GoogleIAB's consume call in
 * one batch.
 */
using UnityEngine;
using Dravevia;

public class GoogleIAPHelper : MonoBehaviour
{
	// tracking of consumbale products, whose state we want to be active in game
    private static GoogleIAPHelper _instance = null;
    /// <summary>
    /// Set by the restore callback and cleared by Update once the batch has been sent.
    /// </summary>
    bool thingsToConsume;
    IAP.TransactionList tList;
    string[] productsToConsume;

    public static GoogleIAPHelper instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
	{
        GoogleV2IAP.SetRestoreTransactionsCompletionHandler(OnRestorePurchases);
        GoogleV2IAP.SetReadyToRestoreAction(AreWeReadyToRestore);

        thingsToConsume = false;

        tList = new IAP.TransactionList();
	}

    void Update()
    {
        if (thingsToConsume == true)
        {
            productsToConsume = new string[tList.Count];


            for (int i = 0; i < tList.Count; i++)
            {
                string pid = tList[i].productId;
                productsToConsume[i] = pid;
                Debug.Log("Consume " + pid);
                
            } 
            if (productsToConsume.Length > 0)
            {
                Prime31.GoogleIAB.consumeProducts(productsToConsume);
            }
            thingsToConsume = false;
        }

    }



    /// <summary>
    /// Does nothing when success is false. Entries with a null or empty product id are skipped.
    /// </summary>
    private void OnRestorePurchases(bool success, IAP.TransactionList transactionList)
    {
        if (success == true)
        {
            for (int i = 0; i < transactionList.Count; i++)
            {
                string pid = transactionList[i].productId;
                if (string.IsNullOrEmpty(pid) == false)
                {


                    if (pid == "wbsd.iap.special.coindoubler")
                    {
                        PlayerProgress.SetCoinDoubler();
                    }
                    if (pid == "wbsd.iap.special.removeads")
                    {
                        PlayerProgress.SetNoAdverts();
                        Example.comp.RemoveBannerAd();
                    }

                    Debug.Log("aw out restore " + pid);

                    if (IsProductConsumable(pid))
                    {
                        var t = new IAP.Transaction();
                        t.productId = pid;
                        t.quantity = 1;
                        tList.Add(t);
                        thingsToConsume = true;
                    }
                }
            }
        }
    } 

    private bool AreWeReadyToRestore()
    {
        // Return false if our app is still migrating the user to the new purchase system.
        // All transactions will fail until the migration is complete
        // Return true if our app either already migrated or won’t need to migrate
        return true;
    }


    /// <summary>
    /// The comparison ignores case. Every id other than the two listed products counts as
    /// consumable.
    /// </summary>
    public bool IsProductConsumable(string pid)
    {

        Debug.Log("IsProductConsumable " + pid);

        if (string.Compare(pid, "wbsd.iap.special.removeads", true) == 0)
        {
            return false;
        }
        if (string.Compare(pid, "wbsd.iap.special.coindoubler", true) == 0)
        {
            return false;
        }
        return true;
    }
}
