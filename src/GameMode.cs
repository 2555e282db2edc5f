/// <summary>
/// Way the game is played: level by level, or the survival level alone.
/// </summary>
public enum GameMode
{
    LevelMode,
    SurvivalMode
}
