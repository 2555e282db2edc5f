/// <summary>
/// Kind of ad a scene shows; the remote configuration sends it as a number.
/// </summary>
public enum AdTypes
{
    NetworkAd,
    CrossPromo,
    Both
}
