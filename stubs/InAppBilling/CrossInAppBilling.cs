// Stand-in for Plugin.InAppBilling: CrossInAppBilling.Current and InAppBillingImplementation.
// There is no store here, so the implementation answers UNPAID: ConnectAsync succeeds,
// GetPurchasesAsync finds no purchases, PurchaseAsync returns null (not bought),
// ConsumePurchaseAsync and DisconnectAsync complete. HandleActivityResult does nothing.
// CrossInAppBilling.Current is settable as the seam for tests: only test code sets it (to its
// own IInAppBilling that answers paid); nothing in src or stubs sets it. Setting null puts the
// unpaid stand-in back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        private static IInAppBilling current = new InAppBillingImplementation();

        public static IInAppBilling Current
        {
            get { return current; }
            set { current = value ?? new InAppBillingImplementation(); }
        }
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        public static void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public Task<bool> ConnectAsync(ItemType itemType)
        {
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            return Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
        {
            Console.WriteLine("InAppBilling.PurchaseAsync: " + productId + " not bought");
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken)
        {
            return Task.FromResult<InAppBillingPurchase>(null);
        }
    }
}
