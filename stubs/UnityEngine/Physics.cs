// Stand-in for the Unity engine's physics components: nothing is simulated. A collider is what the host
// hands to Engine.TriggerEnter/TriggerExit; its tag is its object's.
namespace UnityEngine
{
    /// <summary>A shape that touches trigger zones.</summary>
    public class Collider : Component { }

    /// <summary>A body that physics would move unless it is kinematic.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }
}
