/*
 * The store operations game code calls: initializing with product ids, looking up products, buying
 * and restoring. UnityIAPController implements them.
 */
using UnityEngine.Purchasing;

public interface IIAPController
{
    bool IsInitialized();
    void InitializeIAP(IIAPListener listener, ItemIDSet[] items, string publicKey);
    Product[] GetProductsAll();
    Product GetProductWithID(string id);
    void InitiatePurchase(Product item);
    void RestoreTransactions();
}
