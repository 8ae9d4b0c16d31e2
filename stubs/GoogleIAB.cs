// Stand-in for the Google Play billing plugin: there is no Play store here. It prints each call.
using System;

public class GooglePurchase { }

public class GoogleSkuInfo { }

public static class GoogleIAB
{
    public static void init(string publicKey) => Console.WriteLine($"GoogleIAB: init {publicKey}");

    public static void queryInventory(string[] skus) =>
        Console.WriteLine($"GoogleIAB: inventory queried for {string.Join(", ", skus)}");

    public static void purchaseProduct(string sku) => Console.WriteLine($"GoogleIAB: purchase of {sku}");
}
