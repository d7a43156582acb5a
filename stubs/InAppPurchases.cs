// Stand-in for the in-app purchase plug-in: a billing service is not rebuilt. It answers unpaid: the
// listener gets PurchaseCanceled. Only a test's own call, setting answerPaidForTests, makes it answer paid.
using System.Collections.Generic;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseCanceled(string sku);
}

public static class GSSInAppPurchases
{
    public static bool answerPaidForTests;

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        if (answerPaidForTests)
            listener.PurchaseSuccessful(sku);
        else
            listener.PurchaseCanceled(sku);
    }
}

/// <summary>The plug-in's component holding the SKU list that the scene sets.</summary>
public class PELDERIXInAppPurchases : MonoBehaviour
{
    public enum product
    {
        single,
        lifetime
    }

    [System.Serializable]
    public class SKU
    {
        public string ID;
        public product productType;
    }

    public static PELDERIXInAppPurchases instance;
    public List<SKU> SKUS = new List<SKU>();

    void Awake()
    {
        instance = this;
    }
}
