namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Banner ad sizes.
    /// </summary>
    public enum BannerSizes
    {
        SMART,
        STANDARD
    }
}
