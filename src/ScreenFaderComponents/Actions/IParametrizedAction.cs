using System.Collections;

namespace ScreenFaderComponents.Actions
{
    /// <summary>
    /// A step the fader runs as a coroutine, given the parameters stored in its FaderTask.
    /// </summary>
    public interface IParametrizedAction
    {
        IEnumerator Execute(object[] parameters);
    }
}
