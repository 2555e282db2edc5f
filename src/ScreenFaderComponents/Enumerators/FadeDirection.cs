namespace ScreenFaderComponents.Enumerators
{
    /// <summary>
    /// In goes from clear to covered (0 to 1), Out from covered to clear (1 to 0).
    /// </summary>
    public enum FadeDirection
    {
        In,
        Out
    }
}
