/*
 * Registers the listed product ids with Unity IAP and relays its callbacks to the game's
 * IIAPListener. store stays null until OnInitialized arrives. IsInitialized must therefore be true
 * before GetProductsAll, GetProductWithID or InitiatePurchase, which use store directly. Restoring
 * answers success at once without asking the store.
 */
using UnityEngine.Purchasing;

// Unity IAP で売る
public class UnityIAPController : IIAPController, IStoreListener
{
    IStoreController store;
    IIAPListener listener;

    public bool IsInitialized()
    {
        return store != null;
    }

    public void InitializeIAP(IIAPListener listener, ItemIDSet[] items, string publicKey)
    {
        this.listener = listener;
        var builder = ConfigurationBuilder.Instance();
        foreach (var item in items)
        {
            builder.AddProduct(item.id, item.type);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public Product[] GetProductsAll()
    {
        return store.products.all;
    }

    public Product GetProductWithID(string id)
    {
        return store.products.WithID(id);
    }

    public void InitiatePurchase(Product item)
    {
        store.InitiatePurchase(item);
    }

    public void RestoreTransactions()
    {
        // 消費型だけなので戻すものは無い
        listener.OnTransactionsRestored(true);
    }

    public void OnInitialized(IStoreController controller)
    {
        // The listener is set in InitializeIAP, so it exists before this callback can run.
        store = controller;
        listener.OnInitialized();
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The listener's Complete or Pending answer goes straight back to the store and decides
        // whether the purchase stays pending.
        return listener.ProcessPurchase(e);
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        listener.OnPurchaseFailed(item, r);
    }
}
