// Stand-in for the Google Play billing plugin: there is no Play store here. It prints each call
// and answers as a billing service would, unpaid: a purchase fails unless a test's own call has
// set the stand-in to pay.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase { }

public class GoogleSkuInfo { }

public static class GoogleIAB
{
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    /// <summary>Set by a test's own call only.</summary>
    internal static bool pays;
    static readonly List<string> owned = new List<string>();

    public static void init(string publicKey) => Console.WriteLine($"GoogleIAB: init {publicKey}");

    /// <summary>Answers with the purchases owned and one SKU info for each SKU asked for.</summary>
    public static void queryInventory(string[] skus)
    {
        Console.WriteLine($"GoogleIAB: inventory queried for {string.Join(", ", skus)}");
        Console.WriteLine($"GoogleIAB: inventory: {owned.Count} purchases, {skus.Length} SKU infos");
        queryInventorySucceededEvent?.Invoke(owned.Select(_ => new GooglePurchase()).ToList(), skus.Select(_ => new GoogleSkuInfo()).ToList());
    }

    public static void purchaseProduct(string sku)
    {
        Console.WriteLine($"GoogleIAB: purchase of {sku}");
        if (!pays)
        {
            Console.WriteLine("GoogleIAB: purchase failed: not paid");
            purchaseFailedEvent?.Invoke("not paid");
            return;
        }
        owned.Add(sku);
        Console.WriteLine($"GoogleIAB: purchase succeeded: {sku} owned");
        purchaseSucceededEvent?.Invoke(new GooglePurchase());
    }
}
