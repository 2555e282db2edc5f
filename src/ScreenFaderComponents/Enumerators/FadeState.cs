namespace ScreenFaderComponents.Enumerators
{
    /// <summary>
    /// The fade a FaderTask runs: none (its action only), in or out.
    /// </summary>
    public enum FadeState
    {
        None,
        In,
        Out
    }
}
