// Stand-in for Google Mobile Ads (AdMob): loads succeed at once, shows print and end as a viewer
// would (interstitials close, rewarded videos reward), banners keep a visible flag; a request keeps
// its extras and the rewarded video its last request, for a test to read. No network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>SDK entry point.</summary>
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob: initialized with app id " + appId);
        }
    }

    /// <summary>An ad request.</summary>
    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        /// <summary>Builds an AdRequest.</summary>
        public class Builder
        {
            private readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    /// <summary>Banner size.</summary>
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    /// <summary>Where a banner sits.</summary>
    public enum AdPosition { Top, Bottom }

    /// <summary>The reward a rewarded video grants.</summary>
    public class Reward : EventArgs
    {
    }

    /// <summary>A banner; Show/Hide/Destroy keep the Visible flag.</summary>
    public class BannerView
    {
        public string AdUnitId { get; private set; }
        public AdPosition Position { get; private set; }
        public bool Visible { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId;
            Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Visible = true;
        }

        public void Show()
        {
            Visible = true;
            Debug.Log("AdMob: banner " + AdUnitId + " shown at " + Position);
        }

        public void Hide()
        {
            Visible = false;
        }

        public void Destroy()
        {
            Visible = false;
        }
    }

    /// <summary>An interstitial; Show prints it and closes it as a viewer would.</summary>
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public string AdUnitId { get; private set; }
        public bool Shown { get; private set; }
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Shown = true;
            Debug.Log("AdMob: interstitial " + AdUnitId + " shown");
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    /// <summary>The shared rewarded video; Show prints it and rewards as a completed view.</summary>
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        /// <summary>Fresh launch: forgets the shared instance and its handlers.</summary>
        public static void ResetState()
        {
            instance = null;
        }

        public event EventHandler<Reward> OnAdRewarded;

        public string AdUnitId { get; private set; }
        public AdRequest Request { get; private set; }
        public bool Shown { get; private set; }
        private bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdUnitId = adUnitId;
            Request = request;
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Shown = true;
            Debug.Log("AdMob: rewarded video " + AdUnitId + " shown");
            if (OnAdRewarded != null)
                OnAdRewarded(this, new Reward());
        }
    }
}

namespace GoogleMobileAds.Common
{
}
