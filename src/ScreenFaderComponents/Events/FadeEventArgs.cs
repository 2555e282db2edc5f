/*
 * Event data that carries the direction of a fade.
 */
using System;
using ScreenFaderComponents.Enumerators;


namespace ScreenFaderComponents.Events
{
    public class FadeEventArgs : EventArgs
    {
        public FadeDirection Direction;
    }
}
