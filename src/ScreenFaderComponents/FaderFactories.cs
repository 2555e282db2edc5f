/*
 * Three factories, each of which reuses or attaches a fader component on a GameObject and then
 * sets it up. The default fader is left as it is, the squared fader gets columns, a direction and
 * an optional texture, and the image fader gets a texture. All of them go through GetFader, so
 * repeated calls set up the same component again and add no second one.
 */
using UnityEngine;

namespace ScreenFaderComponents
{
    /// <summary>
    /// Factory for DefaultScreenFader.
    /// </summary>
    public class DefaultFaderFactory : FaderFactoryBase
    {
        public override Fader CreateFader(GameObject go)
        {
            return GetFader<DefaultScreenFader>(go);
        }
    }

    /// <summary>
    /// Factory for SquaredScreenFader.
    /// </summary>
    public class SquaredFaderFactory : FaderFactoryBase
    {
        private readonly int columns;
        private readonly SquaredScreenFader.Direction direction;
        private readonly Texture texture;

        public SquaredFaderFactory(int columns, SquaredScreenFader.Direction direction) : this
            (columns, direction, null)
        {

        }

        public SquaredFaderFactory(int columns, SquaredScreenFader.Direction direction, Texture texture)
        {
            this.columns = columns;
            this.direction = direction;
            this.texture = texture;
        }

        public override Fader CreateFader(GameObject go)
        {
            var fader = GetFader<SquaredScreenFader>(go);

            fader.columns = columns;
            fader.direction = direction;

            // A null texture keeps the texture the fader already has, and the two-argument
            // constructor always passes null.
            if (texture != null)
            {
                fader.texture = texture;
            }

            return fader;
        }
    }


    /// <summary>
    /// Factory for ImageScreenFader.
    /// </summary>
    public class ImageFaderFactory : FaderFactoryBase
    {
        private readonly Texture texture;

        public ImageFaderFactory(Texture texture)
        {
            this.texture = texture;
        }

        public override Fader CreateFader(GameObject go)
        {
            var fader = GetFader<ImageScreenFader>(go);
            // The texture is assigned even when it is null, unlike in the squared factory.
            fader.image = texture;

            return fader;
        }
    }
}
