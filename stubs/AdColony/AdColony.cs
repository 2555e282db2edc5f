// Stand-in for the AdColony SDK: Configure answers with one zone per id, requests deliver an
// interstitial at once, ShowAd prints it and raises OnOpened. No network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    /// <summary>Ad orientations.</summary>
    public enum AdOrientationType { AdColonyOrientationAll }

    /// <summary>In-app purchase engagement kinds.</summary>
    public enum AdsIAPEngagementType { }

    /// <summary>App-wide options passed to Configure.</summary>
    public class AppOptions
    {
        public bool GdprRequired;
        public string GdprConsentString;
        public AdOrientationType AdOrientation;
    }

    /// <summary>Per-request options.</summary>
    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    /// <summary>A configured zone.</summary>
    public class Zone
    {
    }

    /// <summary>An interstitial delivered for a zone.</summary>
    public class InterstitialAd
    {
        public string ZoneId;
        public bool Shown;
    }

    /// <summary>SDK entry point and its events.</summary>
    public static class Ads
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;

        /// <summary>Fresh launch: drops every handler.</summary>
        public static void ResetState()
        {
            OnConfigurationCompleted = null;
            OnRequestInterstitial = null;
            OnOpened = null;
            OnExpiring = null;
            OnIAPOpportunity = null;
            OnCustomMessageReceived = null;
        }

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            Debug.Log("AdColony: configured app " + appId + ", GDPR consent " + appOptions.GdprConsentString);
            List<Zone> zones = new List<Zone>();
            foreach (string id in zoneIds)
                zones.Add(new Zone());
            if (OnConfigurationCompleted != null)
                OnConfigurationCompleted(zones);
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            if (OnRequestInterstitial != null)
                OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            ad.Shown = true;
            Debug.Log("AdColony: interstitial " + ad.ZoneId + " shown");
            if (OnOpened != null)
                OnOpened(ad);
        }
    }
}
