// Stand-in for the LormeTix bridge SDK (ads, billing, share, rate). Not the SDK: ads report closed
// at once, a purchase answers unpaid (an empty result) unless a test's own call to AnswerPaid says
// otherwise, restore restores nothing, share/rate/follow links run their callback, no banner shows.
using UnityEngine.Events;

[System.Serializable]
public class UnityStringEvent : UnityEvent<string> { }

namespace LormeTix.Bridge
{
    public class BridgeController
    {
        public static readonly BridgeController instance = new BridgeController();
        private bool paid;

        /// <summary>For tests only: makes purchases answer paid (true) or unpaid (false).</summary>
        public void AnswerPaid(bool value) => paid = value;

        public void ShowBannerAd() { }
        public void ShowIntersitialAd(bool force, UnityEvent onClose) => onClose?.Invoke();
        public void ShowRewardedAd(UnityEvent onClose) => onClose?.Invoke();
        public void PurchaseProduct(string sku, UnityStringEvent onClose) => onClose?.Invoke(paid ? sku : "");
        public void RestorePurchase() { }
        public void ShareGame(UnityEvent onClose) => onClose?.Invoke();
        public void ShowFacebook(UnityEvent onClose) => onClose?.Invoke();
        public void ShowInstagram(UnityEvent onClose) => onClose?.Invoke();
        public void RateGame(UnityEvent onClose) => onClose?.Invoke();
    }
}
