/*
 * IIapManagerImpl is the store side: init, restore, product lookup and buying by id.
 * IapManagerFromImpl supplies the public key, product names through a callback, and per-id
 * character and coin purchase handlers that return a bool.
 */
using UnityEngine;
using System;

interface IIapManagerImpl
{
    bool IsInitialized { get; }

    void Init();

    bool CanRestorePurchases { get; }
    void RestorePurchases();

    IapProduct ProductFromId(string id);
    void BuyProduct(string productId);
}

interface IapManagerFromImpl {
    string GooglePlayPublicKey { get; }

    void EnumProductName(Action<string> f);

    bool ProcessPurchaseCharacter(string idString);
    bool ProcessPurchaseCoin(string idString);
}
