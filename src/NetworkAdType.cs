/// <summary>
/// Ad formats of the network sequences; the remote configuration names them by these names.
/// </summary>
public enum NetworkAdType
{
    Banner,
    Interstitial,
    RewardedVideo,
    NativeAd
}
