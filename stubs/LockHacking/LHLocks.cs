// Stand-in for the Lock Hacking toolkit's lock puzzles (LHLock, LHSafeLock, LHBombLock, LHPanelLock). A container
// spawns one, hands it itself (lockParent) and the player (activator), and switches both off; the puzzle itself
// is not modelled: the player solves it with the input button Submit (Unlock) or fails it with Cancel (Fail),
// which switches both back on and closes the lock.
using UnityEngine;

namespace LHToolkit
{
    /// <summary>What every lock puzzle does with its container and player.</summary>
    public abstract class LHLockPuzzle : MonoBehaviour
    {
        /// <summary>The tool the player needs to pick this lock.</summary>
        public string requiredTool = string.Empty;
        /// <summary>The container that spawned this lock.</summary>
        public Transform lockParent;
        /// <summary>The player, switched off while the lock is open.</summary>
        public GameObject activator;

        /// <summary>The player's play of the puzzle: Submit solves it, Cancel fails it.</summary>
        void Update()
        {
            if (Engine.IsPressed("Submit"))
                Unlock();
            else if (Engine.IsPressed("Cancel"))
                Fail();
        }

        /// <summary>The puzzle is solved: the container is unlocked and both come back.</summary>
        public void Unlock()
        {
            lockParent.GetComponent<LHContainer>().locked = false;
            Close();
        }

        /// <summary>The puzzle is failed: both come back and the container runs its fail receivers.</summary>
        public void Fail()
        {
            Close();
            lockParent.GetComponent<LHContainer>().FailActivate();
        }

        void Close()
        {
            activator.SetActive(true);
            lockParent.gameObject.SetActive(true);
            Destroy(gameObject);
        }
    }

    /// <summary>A pin lock.</summary>
    public class LHLock : LHLockPuzzle { }

    /// <summary>A safe's dial lock.</summary>
    public class LHSafeLock : LHLockPuzzle { }

    /// <summary>A bomb to defuse.</summary>
    public class LHBombLock : LHLockPuzzle { }

    /// <summary>A wiring panel.</summary>
    public class LHPanelLock : LHLockPuzzle { }
}
