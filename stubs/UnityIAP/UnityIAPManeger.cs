// Stand-in for the in-app purchase store: it has no catalogue and answers every purchase unpaid; only a test's own call of Pay marks one paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityIAPManeger
{
    public static readonly UnityIAPManeger instance = new UnityIAPManeger();
    public static bool initializationComplete;
    public Action OnInitializedCallback;
    private readonly Dictionary<string, Action> _unpaid = new Dictionary<string, Action>();

    public string GetPriceString(string productId, int count)
    {
        return string.Empty;
    }

    public void BuyProduct(string productId, Action onPaid)
    {
        _unpaid[productId] = onPaid;
        Debug.Log("UnityIAPManeger: " + productId + " unpaid");
    }

    public void Pay(string productId)
    {
        Action onPaid = _unpaid[productId];
        _unpaid.Remove(productId);
        onPaid();
    }
}
