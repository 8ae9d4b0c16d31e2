/*
 * Wraps the GoogleIAB billing plugin in one Unity component that persists across scenes. Start
 * initializes billing and queries inventory for the skus array. The plugin's inventory event then
 * replaces the cached purchase and SKU lists. A successful purchase triggers a fresh query, so the
 * caches change only when that event fires. Callers reach the store through getInstance.
 */
using UnityEngine;
using System.Collections.Generic;

public enum StoreStatus
{
    SUCCESS,
    REQUESTFAILED,
    PURCHASEFAILED,
    ERROR,
    CANCELED,
    RESOTORED,
    RESOTORFAILED,
    INPROGRESS,
    NONE
}

public class StoreManager : MonoBehaviour {
    /// <summary>
    /// Product IDs sent with each inventory query, both at startup and after a successful purchase.
    /// </summary>
    public string[] skus;
    private static StoreManager uniqueInstance;

	private List<GooglePurchase> googlePurchase;
    private List<GoogleSkuInfo> googleSkus;
	
    public void InitStore()
    {
        string googleId = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        GoogleIAB.init(googleId);
        GoogleIAB.queryInventory(skus);
    }

    void Start () {
        InitStore();
    }
		
	/// <summary>
	/// Uses an existing StoreManager in the scene first and creates a GameObject named StoreManager
	/// only when none is found. Either way, the instance survives scene loads.
	/// </summary>
	public static StoreManager getInstance() {
        if (!uniqueInstance)
        {
            uniqueInstance = (StoreManager)FindObjectOfType(typeof(StoreManager));
            if (!uniqueInstance)
            {
                GameObject container = new GameObject();
                container.name = "StoreManager";
                uniqueInstance = container.AddComponent(typeof(StoreManager)) as StoreManager;
            }
            DontDestroyOnLoad(uniqueInstance);
        }
        return uniqueInstance;
    }
	
    public List<GooglePurchase> GooglePurchaseList
    {
        get { return googlePurchase; }
        set { googlePurchase = value; }
    }
    public List<GoogleSkuInfo> GoogleSkus
    {
        get { return googleSkus; }
        set { googleSkus = value; }
    }	

    void OnEnable() {
        // Handlers attach on enable and detach on disable, as AdScript's do, so the billing
        // plugin's answers reach only an enabled store.
        GoogleIAB.queryInventorySucceededEvent += queryInventorySucceeded;
        GoogleIAB.purchaseSucceededEvent       += purchaseSucceeded;
        GoogleIAB.purchaseFailedEvent          += purchaseFailed;
    }

    void OnDisable() {
        GoogleIAB.queryInventorySucceededEvent -= queryInventorySucceeded;
        GoogleIAB.purchaseSucceededEvent       -= purchaseSucceeded;
        GoogleIAB.purchaseFailedEvent          -= purchaseFailed;
    }

    /// <summary>
    /// Replaces both caches with the plugin's lists, so the two properties stay null until the
    /// first successful query.
    /// </summary>
    void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfos) {
        GooglePurchaseList = purchases;
        GoogleSkus = skuInfos;
    }

    public void PurchaseProduct(string productID)
    {
        GoogleIAB.purchaseProduct(productID);
    }
	
	/// <summary>
	/// A failure leaves the cached lists as they were.
	/// </summary>
	public void purchaseFailed(string error) {
	}
	
	/// <summary>
	/// Re-queries every SKU instead of adding this purchase, so GooglePurchaseList includes it only
	/// after queryInventorySucceeded runs again.
	/// </summary>
	public void purchaseSucceeded(GooglePurchase purchase) {
		GoogleIAB.queryInventory(skus);
    }
}
