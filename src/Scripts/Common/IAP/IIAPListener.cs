/*
 * Callbacks from the store back to game code. UnityIAPController passes Unity IAP's
 * initialization, purchase and purchase-failure results on through them.
 */
using UnityEngine.Purchasing;

// ストアからの答えを受ける側
public interface IIAPListener
{
    void OnInitialized();
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product item, PurchaseFailureReason r);
    void OnDeferred(Product item);
    void OnTransactionsRestored(bool success);
}
