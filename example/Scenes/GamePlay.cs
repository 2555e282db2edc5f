using UnityEngine;
using static SceneKit;

public static partial class GameScenes
{
    static void GamePlay()
    {
    }
}
