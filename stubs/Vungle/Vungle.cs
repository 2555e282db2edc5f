// Stand-in for the Vungle SDK: init raises onInitializeEvent on the next frame (the caller
// subscribes after calling init), loadAd makes a placement available at once, playAd prints
// the ad and raises onAdFinishedEvent with a completed view; a test may set CloseNextAdEarly to
// have the next ad closed before its end (not a completed view). No network.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>How a played ad ended.</summary>
public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get; set; }
    public bool IsCompletedView { get; set; }
}

/// <summary>SDK entry point and its events.</summary>
public class Vungle
{
    /// <summary>GDPR consent states.</summary>
    public enum Consent { Undefined, Accepted, Denied }

    public static event Action onInitializeEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static Consent ConsentStatus { get; private set; }
    public static bool CloseNextAdEarly;
    private static readonly HashSet<string> available = new HashSet<string>();

    /// <summary>Fresh launch: drops handlers, consent, loaded placements.</summary>
    public static void ResetState()
    {
        onInitializeEvent = null;
        onAdFinishedEvent = null;
        ConsentStatus = Consent.Undefined;
        CloseNextAdEarly = false;
        available.Clear();
    }

    public static void updateConsentStatus(Consent consent, string version)
    {
        ConsentStatus = consent;
    }

    public static void init(string appId)
    {
        Debug.Log("Vungle: initializing app " + appId + ", consent " + ConsentStatus);
        GameObject runner = new GameObject("Vungle SDK");
        UnityEngine.Object.DontDestroyOnLoad(runner);
        runner.AddComponent<VungleRunner>().StartCoroutine(RaiseInitialized(runner));
    }

    private static IEnumerator RaiseInitialized(GameObject runner)
    {
        yield return null;
        UnityEngine.Object.Destroy(runner);
        if (onInitializeEvent != null)
            onInitializeEvent();
    }

    public static void loadAd(string placementId)
    {
        available.Add(placementId);
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return available.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        available.Remove(placementId);
        Debug.Log("Vungle: ad " + placementId + " shown");
        bool completed = !CloseNextAdEarly;
        CloseNextAdEarly = false;
        if (onAdFinishedEvent != null)
            onAdFinishedEvent(placementId, new AdFinishedEventArgs { IsCompletedView = completed });
    }
}

/// <summary>Hidden object that runs the SDK's next-frame callback.</summary>
public class VungleRunner : MonoBehaviour
{
}
