// Stand-in for the SmartIAPAndroid billing plug-in (in-app purchases): no store here, so every
// purchase answers unpaid.
using System;
using UnityEngine;

public class SmartIAPAndroid
{
    static SmartIAPAndroid instance;

    public static SmartIAPAndroid Instance()
    {
        if (instance == null)
        {
            instance = new SmartIAPAndroid();
        }
        return instance;
    }

    /// <summary>
    /// Asks to buy the product; calls onFailure with the product id. With no callback it only logs.
    /// </summary>
    public void Purchase(string productId, Action<string> onSuccess, Action<string> onFailure)
    {
        Debug.Log("SmartIAPAndroid: purchase of " + productId + " not paid");
        if (onFailure != null)
        {
            onFailure(productId);
        }
    }
}
