/*
 * Shows the splash screen. Start initializes the game, pads the saved player-unlock list, reads
 * the fade time and plays the splash sound, then a coroutine waits WaitTime seconds and fades to
 * NextScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class GDK_SplashScreen : MonoBehaviour
{
    [SerializeField, VerticalGroup("SplashScreen", PaddingTop = 5f, PaddingBottom = 5f)]
    [BoxGroup("SplashScreen/Scene Settings")]
    Scenes NextScene;

    [SerializeField,Range(1,10)]
    [BoxGroup("SplashScreen/Scene Settings")]
    float WaitTime;

    float FadeDuration = 0.5f;//Default

    void Start()
    {
        GameManager.Instance.InitializeGame();
        InitializePlayers();

        FadeDuration = GDKSettings.GetFadeDuration();

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.GameSplash);
        }

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// The padding matches GDK_PlayerSelection but is sized by GDKSettings.GetTotalPlayers. An
    /// empty list gets player 0 unlocked and the rest locked, a shorter one gets false entries
    /// appended, and progress is saved either way.
    /// </summary>
    private void InitializePlayers()
    {
        if (SaveData.Instance.isPlayerUnlocked.Count == 0)
        {
            for(int i=0;i < GDKSettings.GetTotalPlayers();i++)
            {
                if(i == 0)
                {
                    SaveData.Instance.isPlayerUnlocked.Add(true);
                }
                else
                {
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }          
        }
        else
        {
            if(SaveData.Instance.isPlayerUnlocked.Count < GDKSettings.GetTotalPlayers())
            {
                for (int i = 0; i < GDKSettings.GetTotalPlayers(); i++)
                {
                    if (i > SaveData.Instance.isPlayerUnlocked.Count - 1)
                    {
                        SaveData.Instance.isPlayerUnlocked.Add(false);
                    }
                }
            }
        }

        GDK_SaveLoad.SaveProgress();
    }

    IEnumerator StartGame()
    {
        // The inspector limits WaitTime to 1 to 10 seconds.
        yield return new WaitForSeconds(WaitTime);

        LoadNextScene();
    }

    void LoadNextScene()
    {
        // Records the splash as the scene the session started from before fading out.
        GameManager.Instance.SessionStartScene = Scenes.SplashScreen;

        Fader.Instance
            .FadeIn(FadeDuration)
            .LoadLevel(NextScene.ToString())
            .FadeOut(FadeDuration);
    }
}
