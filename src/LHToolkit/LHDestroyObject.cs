/*
 * Reports an objective complete, then destroys the assigned target or, failing that, this object,
 * after delay seconds.
 */
using UnityEngine;


namespace LHToolkit
{
    public class LHDestroyObject : MonoBehaviour
    {
        public Transform destroyTarget;
        public float delay;

        public void DestroyObject()
        {
            GameManager.Instance.ObjectiveComplete();
            
            // Unassigned or already destroyed targets test false here.
            if (destroyTarget)
            {
                Destroy(destroyTarget.gameObject, delay);
            }
            else
            {
                Destroy(this.gameObject, delay);
            }
        }
    }
}
