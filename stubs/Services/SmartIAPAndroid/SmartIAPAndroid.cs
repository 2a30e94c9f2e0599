// Stand-in for the SmartIAPAndroid billing plug-in (in-app purchases): no store here, so every
// purchase answers unpaid.
using System;
using UnityEngine;

public class SmartIAPAndroid
{
    /// <summary>
    /// Only tests set this, to make purchases answer paid.
    /// </summary>
    public static bool TestAnswersPaid;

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
    /// Asks to buy the product; calls onFailure with the product id (or onSuccess when a test set
    /// TestAnswersPaid). With no callbacks it only logs.
    /// </summary>
    public void Purchase(string productId, Action<string> onSuccess, Action<string> onFailure)
    {
        bool paid = TestAnswersPaid;
        Debug.Log("SmartIAPAndroid: purchase of " + productId + (paid ? " paid" : " not paid"));
        if (paid)
        {
            if (onSuccess != null)
            {
                onSuccess(productId);
            }
        }
        else if (onFailure != null)
        {
            onFailure(productId);
        }
    }
}
