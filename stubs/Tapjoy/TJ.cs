// Stand-in for the Tapjoy SDK (offerwall, analytics and virtual currency service): nothing is sent;
// each call is reported through Debug.Log. The currency balance is 0 unless a test sets it.
using UnityEngine;

namespace Tapjoy
{
    public static class TJ
    {
        public static int currencyBalance;

        public static void TrackEvent(string category, string name, long value) => Debug.Log($"Tapjoy event {category}/{name} {value}");
        public static void SetUserLevel(int level) => Debug.Log($"Tapjoy user level {level}");
        public static void TrackPurchase(string productId, string price) => Debug.Log($"Tapjoy purchase {productId} {price}");
        public static void ShowOfferwall() => Debug.Log("Tapjoy offerwall shown");
        public static int GetCurrencyBalance() => currencyBalance;

        public static void SpendCurrency(int amount)
        {
            currencyBalance -= amount;
            Debug.Log($"Tapjoy currency spent {amount}");
        }
    }
}
