// Stands in for the phone store's billing: no payment is ever made, every request answers unpaid.
using UnityEngine;

public static class Billing
{
    // Whether the player paid for the product; a store that took the money calls GameZomSetting.OnPaySuccess.
    public static bool Pay(string sku)
    {
        Debug.Log("Billing: " + sku + " unpaid");
        return false;
    }
}
