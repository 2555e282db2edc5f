using UnityEngine;

namespace ScreenFaderComponents
{
    /// <summary>
    /// Covers the whole screen in black.
    /// </summary>
    public class DefaultScreenFader : Fader
    {
        protected override void DrawCover(float alpha)
        {
            DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), null, alpha);
        }
    }
}
