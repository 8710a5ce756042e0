// Stand-in for Unity's in-app purchasing package (UnityEngine.Purchasing): an app store that declines every purchase unless a test approves one.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined
    }

    public class Product
    {
        internal Product()
        {
        }
    }

    /// <summary>The store's answer: unpaid, except for one purchase after a test's approval.</summary>
    public static class StoreStandIn
    {
        private static bool _approveNext;

        /// <summary>Tests only (visible to them alone): the next purchase completes.</summary>
        internal static void approveNextPurchase()
        {
            _approveNext = true;
        }

        internal static bool takeApproval()
        {
            bool approved = _approveNext;
            _approveNext = false;
            return approved;
        }

        internal static void reset()
        {
            _approveNext = false;
        }
    }

    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
        {
        }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Awake()
        {
            Button button = GetComponent<Button>();
            if (button != null) button.onClick.AddListener(PurchaseProduct);
        }

        void PurchaseProduct()
        {
            var product = new Product();
            if (StoreStandIn.takeApproval())
                onPurchaseComplete.Invoke(product);
            else
                onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
