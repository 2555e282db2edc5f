using System;
using UnityEngine;

namespace ScreenFaderComponents
{
    /// <summary>
    /// Covers the screen with a grid of squares, columns wide, that grow from their centres as the
    /// fade goes in, the first ones along the direction first, and shrink back as it goes out.
    /// </summary>
    public class SquaredScreenFader : Fader
    {
        /// <summary>
        /// Side of the screen where the squares start.
        /// </summary>
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            TopToBottom,
            BottomToTop
        }

        public int columns = 10;
        public Direction direction;
        /// <summary>
        /// Drawn in each square; with none, the squares are black.
        /// </summary>
        public Texture texture;

        protected override void DrawCover(float alpha)
        {
            float size = (float)Screen.width / columns;
            int rows = (int)Math.Ceiling(Screen.height / size);
            for (int column = 0; column < columns; column++)
            {
                for (int row = 0; row < rows; row++)
                {
                    // Where the square sits along the direction, from 0 (first) to under 1 (last).
                    float start;
                    switch (direction)
                    {
                        case Direction.RightToLeft:
                            start = (float)(columns - 1 - column) / columns;
                            break;
                        case Direction.TopToBottom:
                            start = (float)row / rows;
                            break;
                        case Direction.BottomToTop:
                            start = (float)(rows - 1 - row) / rows;
                            break;
                        default:
                            start = (float)column / columns;
                            break;
                    }

                    float side = size * Mathf.Clamp(alpha * 2f - start, 0f, 1f);
                    if (side > 0f)
                    {
                        DrawTexture(new Rect(column * size + (size - side) / 2f, row * size + (size - side) / 2f, side, side), texture, 1f);
                    }
                }
            }
        }
    }
}
