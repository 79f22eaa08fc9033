// Stand-in for the app store's billing. It answers unpaid, so nothing is granted; only a test's
// own call may set it to paid.
using System;
using UnityEngine.Events;

public static class Billing
{
    static bool paid;

    /// <summary>
    /// For tests only: whether the store answers that the purchase was paid.
    /// </summary>
    public static void SetPaidForTests(bool value)
    {
        paid = value;
    }

    /// <summary>
    /// Asks the store for the product; on a paid answer, onPurchaseComplete runs.
    /// </summary>
    public static void Purchase(string productId, UnityAction onPurchaseComplete)
    {
        Console.WriteLine("Billing: " + productId + " " + (paid ? "paid" : "unpaid"));
        if (paid)
        {
            onPurchaseComplete();
        }
    }
}
