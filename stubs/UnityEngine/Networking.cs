// Stand-in for the Unity engine's UnityEngine.Networking: the game only names it in a using.
namespace UnityEngine.Networking
{
}
