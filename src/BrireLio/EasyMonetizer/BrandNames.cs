namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Publishing brands; the brand picks the privacy page and the cross-promotion data.
    /// </summary>
    public enum BrandNames
    {
        ObleRix,
        QuavoTix,
        IxdaVo
    }
}
