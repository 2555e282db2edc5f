/// <summary>
/// The game's scenes, in build order; each name is the scene's name.
/// </summary>
public enum Scenes
{
    SplashScreen,
    MainMenu,
    LevelSelection,
    PlayerSelection,
    LoadingScreen,
    GamePlay
}
