// Stand-in for the ads, billing and analytics services, which can't be had here. Billing answers unpaid:
// only a test's own call sets answersPaid. There is no store price, and events and pop-ups go to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance { get; private set; }

    public event Action<bool, string> OnItemPurchased;

    [NonSerialized]
    public bool answersPaid;

    void Awake()
    {
        Instance = this;
    }

    public void PurchaseProduct(string sku)
    {
        Debug.Log("Billing: " + sku + (answersPaid ? " paid" : " not paid"));
        OnItemPurchased?.Invoke(answersPaid, sku);
    }

    public string GetLocalizedPrice(string sku) => "-- --";

    public void SetEvent(string eventName) => Debug.Log("Analytics: " + eventName);

    public void SetEventWithParam(string eventName, Dictionary<string, object> parameters) =>
        Debug.Log("Analytics: " + eventName + " " + string.Join(", ", parameters));

    public void ShowPopUp(string title, string heading, string okText, string cancelText, string message, Action onClose) =>
        Debug.Log("PopUp " + title + ": " + heading + ": " + message);
}
