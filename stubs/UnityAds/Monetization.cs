// Stand-in for Unity Ads (UnityEngine.Monetization): every placement is ready once Initialize
// has run; showing prints it and answers Finished as a completed view. No network.
namespace UnityEngine.Monetization
{
    /// <summary>How a shown ad ended.</summary>
    public enum ShowResult { Failed, Skipped, Finished }

    /// <summary>Called when a shown ad ends.</summary>
    public delegate void ShowAdFinishCallback(ShowResult finishState);

    /// <summary>Metadata (such as GDPR consent) sent to the SDK.</summary>
    public class MetaData
    {
        public MetaData(string category)
        {
        }

        public void Set(string key, object value)
        {
        }
    }

    /// <summary>The content of a placement.</summary>
    public class PlacementContent
    {
        public string PlacementId { get; private set; }

        public PlacementContent(string placementId)
        {
            PlacementId = placementId;
        }
    }

    /// <summary>A video ad placement's content.</summary>
    public class ShowAdPlacementContent : PlacementContent
    {
        public bool Shown { get; private set; }

        public ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        public void Show(ShowAdFinishCallback finishCallback = null)
        {
            Shown = true;
            Debug.Log("Unity Ads: placement " + PlacementId + " shown");
            if (finishCallback != null)
                finishCallback(ShowResult.Finished);
        }
    }

    /// <summary>SDK entry point.</summary>
    public static class Monetization
    {
        public static bool isInitialized { get; private set; }

        /// <summary>Fresh launch: not initialized.</summary>
        public static void ResetState()
        {
            isInitialized = false;
        }

        public static void SetMetaData(MetaData metaData)
        {
        }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Unity Ads: initialized game " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return isInitialized ? new ShowAdPlacementContent(placementId) : null;
        }
    }
}
