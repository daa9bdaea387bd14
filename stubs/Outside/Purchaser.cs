// Stand-in for Purchaser (Unity IAP billing wrapper): billing always answers unpaid, so RemoveADDS is never set.
using UnityEngine;

public class Purchaser
{
    public static Purchaser Instance = new Purchaser();

    public void BuyNoAds()
    {
        Engine.Record("ad", "purchase no_ads: unpaid");
    }
}
