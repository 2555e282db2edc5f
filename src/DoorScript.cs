using UnityEngine;

/// <summary>
/// A door; LHContainer.AnimateContainer opens it once its lock is undone.
/// </summary>
public class DoorScript : MonoBehaviour
{
    /// <summary>
    /// Plays the door's opening Animation.
    /// </summary>
    public void OpenDoor()
    {
        GetComponent<Animation>().Play();
    }
}
