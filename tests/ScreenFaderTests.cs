/*
 * Drives the game through the Launch and Engine helpers and checks the screen fader by what
 * GUI.Drawn records and which scene is active. The tests cover the cover-load-uncover sequence of
 * a scene change, the covers drawn by the two fader factories, and the alpha of a canvas image
 * fade.
 */
using ScreenFaderComponents;
using ScreenFaderComponents.Actions;
using ScreenFaderComponents.Enumerators;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The screen fader.</summary>
public class ScreenFaderTests
{
    [Fact]
    public void FadeInLoadFadeOutCoversLoadsAndUncoversInOrder()
    {
        Launch.ToMainMenu();
        Launch.Run("tap PlayLevels");
        // At 0.3 s the cover is up but MainMenu is still active, so the load waits for the cover.
        // At 0.6 s LevelSelection is active under the cover, and at 1.2 s nothing is drawn.
        Engine.Run(0.3f);
        Assert.Contains("Texture: ScreenFaderCover", GUI.Drawn);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Engine.Run(0.3f);
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Assert.Contains("Texture: ScreenFaderCover", GUI.Drawn);
        Engine.Run(0.6f);
        Assert.Empty(GUI.Drawn);
    }

    [Fact]
    public void FactoriesMakeFadersWithTheirSettingsAndTheyDrawTheirCover()
    {
        Launch.Fresh();
        new SquaredFaderFactory(4, SquaredScreenFader.Direction.RightToLeft, new Texture2D(8, 8) { name = "Stripes" })
            .CreateFader(new GameObject("Squares")).FadeIn(0.1f);
        new ImageFaderFactory(new Texture2D(8, 8) { name = "Poster" }).CreateFader(new GameObject("Image")).FadeIn(0.1f);
        Engine.Run(0.2f);
        // The squared factory built with 4 is expected to draw Stripes twelve times, while the
        // image fader draws its Poster once.
        Assert.Equal(4 * 3, GUI.Drawn.FindAll(line => line == "Texture: Stripes").Count);
        Assert.Single(GUI.Drawn.FindAll(line => line == "Texture: Poster"));
    }

    [Fact]
    public void CanvasImageFadingActionFadesAnImagesAlpha()
    {
        Launch.Fresh();
        Image image = new GameObject("Cover").AddComponent<Image>();
        // The splash screen component is used only as a MonoBehaviour to run the coroutine.
        MonoBehaviour runner = Object.FindObjectOfType<GDK_SplashScreen>();
        runner.StartCoroutine(new CanvasImageFadingAction(FadeDirection.In, image, 1f).Execute());
        Engine.Run(0.5f);
        // Halfway through a 1 s fade the alpha falls between 0.3 and 0.7. It reaches exactly 1 at
        // 1.1 s, and a 0.2 s fade out reaches 0 within 0.3 s.
        Assert.InRange(image.color.a, 0.3f, 0.7f);
        Engine.Run(0.6f);
        Assert.Equal(1f, image.color.a);
        runner.StartCoroutine(new CanvasImageFadingAction(FadeDirection.Out, image, 0.2f).Execute());
        Engine.Run(0.3f);
        Assert.Equal(0f, image.color.a);
    }
}
