using UnityEngine;

namespace ScreenFaderComponents
{
    /// <summary>
    /// Covers the whole screen with an image, or in black when it has none.
    /// </summary>
    public class ImageScreenFader : Fader
    {
        public Texture image;

        protected override void DrawCover(float alpha)
        {
            DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), image, alpha);
        }
    }
}
