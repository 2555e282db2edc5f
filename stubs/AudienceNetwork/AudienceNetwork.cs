// Stand-in for Meta Audience Network: loads succeed at once and call the load delegate, shows
// print and end as a viewer would (interstitials close, rewarded videos complete and close; a
// test may set RewardedVideoAd.CloseNextEarly to have the next one closed before its end), banners
// keep a visible flag, native ads carry placeholder texts. No network.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>Banner sizes.</summary>
    public enum AdSize { BANNER_HEIGHT_50 }

    /// <summary>Where a banner sits.</summary>
    public enum AdPosition { TOP, BOTTOM }

    /// <summary>A banner.</summary>
    public class AdView : IDisposable
    {
        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        public string PlacementId { get; private set; }
        public bool Visible { get; private set; }

        public AdView(string placementId, AdSize size)
        {
            PlacementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (AdViewDidLoad != null)
                AdViewDidLoad();
        }

        public bool Show(AdPosition position)
        {
            Visible = true;
            Debug.Log("Audience Network: banner " + PlacementId + " shown at " + position);
            return true;
        }

        public void Dispose()
        {
            Visible = false;
        }
    }

    /// <summary>An interstitial; Show prints it and closes it as a viewer would.</summary>
    public class InterstitialAd : IDisposable
    {
        public Action InterstitialAdDidLoad;
        public Action interstitialAdDidClose;

        public string PlacementId { get; private set; }
        public bool Shown { get; private set; }

        public InterstitialAd(string placementId)
        {
            PlacementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (InterstitialAdDidLoad != null)
                InterstitialAdDidLoad();
        }

        public bool Show()
        {
            Shown = true;
            Debug.Log("Audience Network: interstitial " + PlacementId + " shown");
            if (interstitialAdDidClose != null)
                interstitialAdDidClose();
            return true;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A rewarded video; Show prints it and closes it after a completed view.</summary>
    public class RewardedVideoAd : IDisposable
    {
        public static bool CloseNextEarly;

        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdComplete;
        public Action rewardedVideoAdDidClose;

        public string PlacementId { get; private set; }
        public bool Shown { get; private set; }

        public RewardedVideoAd(string placementId)
        {
            PlacementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (RewardedVideoAdDidLoad != null)
                RewardedVideoAdDidLoad();
        }

        public bool Show()
        {
            Shown = true;
            Debug.Log("Audience Network: rewarded video " + PlacementId + " shown");
            if (!CloseNextEarly && RewardedVideoAdComplete != null)
                RewardedVideoAdComplete();
            CloseNextEarly = false;
            if (rewardedVideoAdDidClose != null)
                rewardedVideoAdDidClose();
            return true;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A native ad with placeholder texts; registering its views shows it.</summary>
    public class NativeAd : IDisposable
    {
        public Action NativeAdDidLoad;
        public Action NativeAdDidDownloadMedia;
        public Action<string> NativeAdDidFailWithError;
        public Action NativeAdWillLogImpression;
        public Action NativeAdDidClick;

        public string PlacementId { get; private set; }
        public bool Shown { get; private set; }

        public string AdvertiserName { get { return "Advertiser"; } }
        public string SocialContext { get { return "Social context"; } }
        public string Body { get { return "Ad body"; } }
        public string SponsoredTranslation { get { return "Sponsored"; } }
        public string CallToAction { get { return "Install"; } }

        public NativeAd(string placementId)
        {
            PlacementId = placementId;
        }

        public void RegisterGameObject(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (NativeAdDidLoad != null)
                NativeAdDidLoad();
        }

        public void RegisterGameObjectsForInteraction(RectTransform mediaView, RectTransform callToAction, RectTransform icon)
        {
            Shown = true;
            Debug.Log("Audience Network: native ad " + PlacementId + " shown");
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The AdChoices badge of a native ad's view.</summary>
    public class AdChoices : MonoBehaviour
    {
        public void SetAd(NativeAd nativeAd)
        {
        }
    }
}
