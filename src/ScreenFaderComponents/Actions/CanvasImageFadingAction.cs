/*
 * A fading action that sets an Image's alpha to the value passed to Apply and leaves its RGB
 * unchanged.
 */
using ScreenFaderComponents.Enumerators;
using UnityEngine.UI;

namespace ScreenFaderComponents.Actions
{
    public class CanvasImageFadingAction : GameObjectFadingAction
    {
        private Image _image;

        public CanvasImageFadingAction(FadeDirection direction, Image image, float time)
        {
            this.direction = direction;
            this.time = time;
            _image = image;
        }

        /// <summary>
        /// The color is copied, changed and assigned back because Color is a struct, and its alpha
        /// can't be set in place through the property.
        /// </summary>
        protected override void Apply(float value)
        {
            var color = _image.color;
            color.a = value;
            _image.color = color;
        }
    }
}
