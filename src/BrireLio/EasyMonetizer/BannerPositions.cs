namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Banner ad positions.
    /// </summary>
    public enum BannerPositions
    {
        TOP,
        BOTTOM
    }
}
