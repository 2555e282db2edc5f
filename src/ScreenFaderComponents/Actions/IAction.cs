using System.Collections;

namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// A step the fader runs as a coroutine.
    /// </summary>
    public interface IAction
    {
        IEnumerator Execute();
    }
}
