namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Screen corner of the cross-promotion icon ad.
    /// </summary>
    public enum IconPosition
    {
        BottomLeft,
        BottomRight
    }
}
