// Stand-in for the app store's billing (IOSInAppPurchaseManager): it answers unpaid, so nothing is ever restored.
using System;

public class IOSInAppPurchaseManager
{
    public static readonly IOSInAppPurchaseManager Instance = new IOSInAppPurchaseManager();

    public void restorePurchases() => Console.WriteLine("Store: restoring purchases... nothing to restore");
}
