/*
 * Connects Google Play billing through Prime31's GoogleIAB to the game's coin, price and no-ads
 * state. Init starts billing and queries four product IDs; a successful query feeds both
 * FetchCosts, which copies store prices into GameManager once, and queryInventorySucceededEvent.
 * PurchaseProduct raises the shared makingPurchase flag, which the success, failure and consume
 * handlers lower. Handlers are attached only while the component is enabled, so results arriving
 * while it is disabled are not handled here.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;


public class PurchaseManagerAndroid : MonoBehaviour
{

    /// <summary>
    /// Because the GoogleIABManager events are static, results from Init, PurchaseProduct or
    /// RestorePurchases reach these handlers only between OnEnable and OnDisable.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events for illustration purposes
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent += FetchCosts;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }


    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        
        // FetchCosts is detached too, since it stays subscribed until the first successful query
        // after OnEnable.
        GoogleIABManager.queryInventorySucceededEvent -= FetchCosts;
    }

    /// <summary>
    /// Set by PurchaseProduct; cleared on purchase success or failure and on consume success or
    /// failure.
    /// </summary>
    public static bool makingPurchase = false;

    /// <summary>
    /// Results of the inventory query arrive later through the GoogleIABManager events, not as
    /// return values.
    /// </summary>
    public static void Init()
    {
        string publicKey = "your public key from the Android developer portal here";
		   publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

        // Start the helper with your public key. This triggers setup and validation of the key.
        GoogleIAB.init(publicKey);

        // These IDs must match the ones compared in FetchCosts and purchaseSucceededEvent, or the
        // product gets no price or reward.
        string[] skus = new string[] { "coins_medium_v5", "coins_large_v5", "coins_small_v5", "noads_v1" };
        GoogleIAB.queryInventory(skus);
    }

    /// <summary>
    /// Matches each SKU's productId against the four known IDs and stores its price in the matching
    /// GameManager field; unknown IDs are skipped and an empty list changes nothing.
    /// </summary>
    static void FetchCosts(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        for (int i = 0; i < skus.Count; i++)
        {
            if (skus[i].productId == "coins_small_v5")
            {
                GameManager.coinsSmallCost = skus[i].price;
            }
            else if (skus[i].productId == "coins_medium_v5")
            {
                GameManager.coinsMediumCost = skus[i].price;
            }

            else if (skus[i].productId == "coins_large_v5")
            {
                GameManager.coinsLargeCost = skus[i].price;
            }
            else if (skus[i].productId == "noads_v1")
            {
                GameManager.advertsOffCost = skus[i].price;
            }
        }

        // Self-removal means prices come only from the first successful query until OnEnable
        // subscribes it again, so later queries from RestorePurchases leave the costs unchanged.
        GoogleIABManager.queryInventorySucceededEvent -= FetchCosts;
    }

    /// <summary>
    /// The outcome comes back through purchaseSucceededEvent or purchaseFailedEvent, which lower
    /// the flag.
    /// </summary>
    public static void PurchaseProduct(string productID)
    {
       
        makingPurchase = true;
        GoogleIAB.purchaseProduct(productID);
    }

    void billingSupportedEvent()
    {
		Debug.Log( "billingSupportedEvent" );
	}
	
	
	void billingNotSupportedEvent( string error )
    {
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	static void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {
        Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		// For each purchase Google Play reports as owned, calls purchaseProduct again with its ID;
		// with no purchases it only logs.
		for (int i = 0; i < purchases.Count; i++)
        {
            
            Debug.Log("Product Name: " + purchases[i].productId + " " + purchases[i].purchaseState);
            

            
            GoogleIAB.purchaseProduct(purchases[i].productId);
                                 
        }
	}
	
	
	static void queryInventoryFailedEvent( string error )
    {
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	static void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }
	
	
	static void purchaseSucceededEvent( GooglePurchase googlePurchase)
    {
        Debug.Log("PURCHASING: " + googlePurchase.productId + " PURCHASE STATUS: " + googlePurchase.purchaseState);

        // Coin packs are consumed first so they can be bought again, then add 5000, 10500 or 25000
        // coins; noads_v1 is not consumed and sets noAds instead.
        switch (googlePurchase.productId)
        {
            case ("coins_small_v5"):
                GoogleIAB.consumeProduct(googlePurchase.productId);
                GameManager.Money += 5000;
                // GameObject.Find returns null when no active object is named LevelManager, and
                // Save would then throw before the steps below run.
                GameObject.Find("LevelManager").GetComponent<GameManager>().Save();
                LevelManager.flashGreen = true;
                break;
            case ("coins_medium_v5"):
                GoogleIAB.consumeProduct(googlePurchase.productId);
                GameManager.Money += 10500;
                GameObject.Find("LevelManager").GetComponent<GameManager>().Save();
                LevelManager.flashGreen = true;
                break;
            case ("coins_large_v5"):
                GoogleIAB.consumeProduct(googlePurchase.productId);
                GameManager.Money += 25000;
                GameObject.Find("LevelManager").GetComponent<GameManager>().Save();
                LevelManager.flashGreen = true;
                break;
            case ("noads_v1"):
                GameManager.noAds = true;
                GameObject.Find("LevelManager").GetComponent<GameManager>().Save();
                break;
            default:
                break;
        }


        // These steps run for every product ID, including unmatched ones that received no reward.
        makingPurchase = false;

        AudioBank.RecieveSound(14, false);
       GameManager.notBought = false;

       // Reports the purchase through FuseAPI with the product and order IDs, local time and
       // developer payload.
       FuseAPI.RegisterInAppPurchase(FuseAPI.PurchaseState.PURCHASED, string.Empty, googlePurchase.productId, googlePurchase.orderId, DateTime.Now, googlePurchase.developerPayload);
	}
	
	
	static void purchaseFailedEvent( string error )
    {
        makingPurchase = false;
        Debug.Log("purchaseFailedEvent: " + error);

    }

   /// <summary>
   /// Queries the same four IDs; the success handler then calls purchaseProduct for each owned
   /// product.
   /// </summary>
   public static void RestorePurchases()
    {
       
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        
        string[] skus = new string[] { "coins_medium_v5", "coins_large_v5", "coins_small_v5", "noads_v1" };
        GoogleIAB.queryInventory(skus);
       
    }

    static void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        makingPurchase = false;
        Debug.Log("Consume Item : " + purchase.productId + "-- Purchase State: " + purchase.purchaseState);
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);

    }

    /// <summary>
    /// Coins were already added in purchaseSucceededEvent, so a consume failure only lowers the
    /// flag and logs.
    /// </summary>
    static void consumePurchaseFailedEvent(string error)
    {
        makingPurchase = false;

        Debug.Log("consumePurchaseFailedEvent: " + error);
    }


}
