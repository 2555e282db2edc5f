/// <summary>
/// Music loops and sound effects played by GDK_SFXController.
/// </summary>
public enum SoundType
{
    MenusMusic,
    GamePlayMusic,
    GameSplash,
    LevelComplete,
    LevelFailed,
    ButtonPressed,
    CountDown,
    CurrencyItemPurchase,
    VirtualItemPurchased
}
