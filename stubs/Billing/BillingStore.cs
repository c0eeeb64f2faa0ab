// Stands in for the app store's billing service (the in-app purchase store behind IAPController).
// It knows the products the host's part lists, with their localized prices, and answers every
// purchase unpaid, as the store does when no payment is made. Only a test's own call may pay.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class BillingStore
    {
        private static readonly Dictionary<string, string> mPrices = new Dictionary<string, string>();

        /// <summary>Set only by a test: the next purchase answers paid, once.</summary>
        public static bool TestPaysNextPurchase;

        public static void Reset()
        {
            mPrices.Clear();
            TestPaysNextPurchase = false;
        }

        public static void AddProduct(string productId, string localizedPrice)
        {
            mPrices[productId] = localizedPrice;
        }

        /// <summary>The localized price of a product the store sells, or null for an unknown id.</summary>
        public static string GetLocalizedPrice(string productId)
        {
            string price;
            return mPrices.TryGetValue(productId, out price) ? price : null;
        }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = TestPaysNextPurchase && mPrices.ContainsKey(productId);
            TestPaysNextPurchase = false;
            onResult(paid);
        }
    }
}
