// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api): an ad is loaded as soon as it
// is requested; a banner shows once loaded until hidden; Show tells on the console that the ad
// played and reports opening, reward and closing through the service's events.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public List<string> testDevices = new List<string>();

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                if (deviceId != "")
                    request.testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    /// <summary>
    /// What the banner, interstitial and rewarded ads share here: their events and loading.
    /// </summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        /// <summary>
        /// When the service has no ad to give, loads fail; only a test sets it.
        /// </summary>
        public static bool noFill = false;
        protected string kind;
        protected bool loaded = false;

        /// <summary>
        /// Unlike the real SDK, which loads over the network and raises OnAdLoaded or
        /// OnAdFailedToLoad later, this stub settles the request and raises its event before LoadAd
        /// returns.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (noFill)
            {
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            loaded = true;
            Console.WriteLine("[Google Mobile Ads] " + kind + " loaded" + (request.testDevices.Count > 0 ? " for test device " + string.Join(", ", request.testDevices) : ""));
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// All three events fire before Show returns, whereas the real ad raises them while the
        /// viewer watches. A close handler that requests a new ad, as GoogleMobileAdsRewarded does,
        /// therefore runs inside Show.
        /// </summary>
        protected void Play(EventHandler<EventArgs> reward)
        {
            loaded = false;
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            Console.WriteLine("[Google Mobile Ads] " + kind + " played");
            if (reward != null)
                reward(this, EventArgs.Empty);
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        AdPosition position;
        bool hidden = false;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            kind = "banner";
            this.position = position;
        }

        public void Show()
        {
            hidden = false;
            Console.WriteLine("[Google Mobile Ads] banner shown at " + position);
        }

        public void Hide()
        {
            hidden = true;
            Console.WriteLine("[Google Mobile Ads] banner hidden");
        }

        public void SetPosition(AdPosition adPosition)
        {
            position = adPosition;
            Console.WriteLine("[Google Mobile Ads] banner " + (hidden ? "hidden" : "shown") + " at " + position);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            kind = "interstitial";
        }

        public void Show()
        {
            if (loaded)
                Play(null);
        }
    }

    public class RewardedAd : Ad
    {
        public event EventHandler<EventArgs> OnUserEarnedReward;

        public RewardedAd(string adUnitId)
        {
            kind = "rewarded video";
        }

        public void Show()
        {
            if (loaded)
                Play(OnUserEarnedReward);
        }
    }
}
