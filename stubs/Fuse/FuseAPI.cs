// Stand-in for the Fuse SDK's FuseAPI (analytics and ads): each call only logs what it was given.
using System;
using UnityEngine;

public static class FuseAPI
{
    public enum PurchaseState { PURCHASED, CANCELED, REFUNDED }

    public static void RegisterCurrency(int type, int balance)
    {
        Debug.Log("FuseAPI.RegisterCurrency(" + type + ", " + balance + ")");
    }

    public static void RegisterLevel(int level)
    {
        Debug.Log("FuseAPI.RegisterLevel(" + level + ")");
    }

    public static void RegisterInAppPurchase(PurchaseState state, string purchaseToken, string productId,
        string orderId, DateTime purchaseTime, string developerPayload)
    {
        Debug.Log("FuseAPI.RegisterInAppPurchase(" + state + ", " + purchaseToken + ", " + productId + ", "
            + orderId + ", " + purchaseTime + ", " + developerPayload + ")");
    }

    public static void PreLoadAd(string zone)
    {
        Debug.Log("FuseAPI.PreLoadAd(" + zone + ")");
    }

    /// <summary>
    /// Only logs the zone and shows no ad, unlike the Fuse SDK, which displays one.
    /// </summary>
    public static void ShowAd(string zone)
    {
        Debug.Log("FuseAPI.ShowAd(" + zone + ")");
    }
}
