/// <summary>
/// Platforms the game is published on.
/// </summary>
public enum GamePlatform
{
    Android
}
