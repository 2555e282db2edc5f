/// <summary>
/// State of the level being played.
/// </summary>
public enum GameState
{
    None,
    GamePaused,
    GameResumed,
    GameLoose
}
