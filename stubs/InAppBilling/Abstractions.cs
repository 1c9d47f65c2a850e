// Stand-in for Plugin.InAppBilling's abstractions (namespace Plugin.InAppBilling.Abstractions,
// as in the plugin's 1.x/2.x releases): the IInAppBilling interface, ItemType, PurchaseState
// and InAppBillingPurchase. Tests implement IInAppBilling to make billing answer paid
// (see CrossInAppBilling.Current).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.InAppBilling.Abstractions
{
    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType);

        Task DisconnectAsync();

        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);

        /// <summary>The purchase, or null when the item was not bought.</summary>
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload);

        Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken);
    }

    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
        PaymentPending,
        Unknown
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }

        public string ProductId { get; set; }

        public string PurchaseToken { get; set; }

        public PurchaseState State { get; set; }
    }
}
