// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not an ad service: a load
// succeeds at once while the network is reachable and fails otherwise; a shown interstitial (2 s)
// or rewarded video (5 s) pauses the app and holds the game's frames while it plays, then closes
// and resumes the app. Closing it early (the back key) gives no reward.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored in this stub; the plug-in's builder records it so that the
            /// device gets test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    /// <summary>An ad on the screen: it plays for its length, then closes.</summary>
    class AdPlayback : IInterruption
    {
        float remaining;
        Action<bool> onClosed;

        internal static void Show(string kind, float length, Action<bool> onClosed)
        {
            Debug.Log("Ad: showing " + kind + " for " + length + " s");
            EngineHost.Interruption = new AdPlayback { remaining = length, onClosed = onClosed };
            EngineHost.SendApplicationPause(true);
        }

        public void Advance(float seconds)
        {
            remaining -= seconds;
            if (remaining <= 1e-4f) End(true);
        }

        public void Close() => End(false);

        void End(bool watched)
        {
            Debug.Log("Ad: closed" + (watched ? string.Empty : " early"));
            EngineHost.Interruption = null;
            onClosed(watched);
            EngineHost.SendApplicationPause(false);
        }
    }

    static class AdNetwork
    {
        internal static bool Reachable => Application.internetReachability != NetworkReachability.NotReachable;

        internal static void Clear()
        {
            RewardBasedVideoAd.instance = null;
            BannerView.Shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// A load ends at once in this stub, set only by network reachability, and raises no load
        /// events; the plug-in loads asynchronously and raises them later.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = AdNetwork.Reachable;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            AdPlayback.Show("interstitial", 2f, watched => { });
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        bool loaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public static bool Shown { get; internal set; }

        public void LoadAd(AdRequest request)
        {
            loaded = AdNetwork.Reachable;
            if (loaded) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show() => Shown = loaded;

        public void Hide() => Shown = false;

        /// <summary>A smart banner on a phone: 50 dp, on a screen 360 dp wide.</summary>
        public float GetHeightInPixels() => 50f * Screen.width / 360f;
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdStarted = delegate { };
        /// <summary>
        /// This stub's reward event carries plain EventArgs; the plug-in's passes a Reward with a
        /// type and an amount.
        /// </summary>
        public event EventHandler<EventArgs> OnAdRewarded = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        /// <summary>
        /// The request and the ad unit id are ignored in this stub, and the load events fire inside
        /// this call, not later as in the plug-in.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = AdNetwork.Reachable;
            if (loaded) OnAdLoaded(this, EventArgs.Empty);
            else OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening(this, EventArgs.Empty);
            OnAdStarted(this, EventArgs.Empty);
            AdPlayback.Show("rewarded video", 5f, watched =>
            {
                if (watched) OnAdRewarded(this, EventArgs.Empty);
                OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
