using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// Shows instructions one at a time. The current target is moved under the tutorial panel, and time
/// is slowed while the panel is up.
/// </summary>
public class GameTutorial : MonoBehaviour
{
    #region START 

    [FoldoutGroup("UI/UI Panels")][VerticalGroup("UI", PaddingBottom = 5f), SerializeField] GameObject TutorialPanel;
    [BoxGroup("Tutorial/Tutorial Settings", true, false), SerializeField][VerticalGroup("Tutorial", PaddingTop = 5f, PaddingBottom = 5f)] float InstructionDelay;
    [BoxGroup("Tutorial/Tutorial Settings", true, false), SerializeField, Range(0f, 1f)] float TimeScale;

    /// <summary>
    /// count is the QueueID of the instruction on screen, or 0 before the first one.
    /// </summary>
    int count = 0;
    [HideInInspector] public Transform CacheParent;

    WaitForSeconds Delay;

	#endregion



	#region OnValueChanged_METHODS

    /// <summary>
    /// SpecifyIndex Method gets called on any value change
    /// </summary>
    void SpecifyIndex()
    {
        // Whenever the list changes in the inspector, QueueIDs are renumbered 1..N in list order,
        // so display order follows list order.
        if(Instructions.Count > 0)
        {
            for (int i = 0; i < Instructions.Count; i++)
            {
                Tutorial temp = Instructions[i];
                temp.QueueID = i + 1;
                Instructions[i] = temp;
            }
        }
    }
    #endregion

    /// <summary>
    /// This is the separated element that can also be added from a different script
    /// </summary>
    [System.Serializable]
	public class Tutorial
    {
        public int QueueID;
        public GameObject Instruction;
        public Transform TargetObject;
        [HideInInspector] public Transform ParentCache;
    }

    [OnValueChanged("SpecifyIndex"), SerializeField, ListDrawerSettings(ShowIndexLabels = false, DraggableItems = true, ShowPaging = true, NumberOfItemsPerPage = 10), VerticalGroup("Instructions", PaddingBottom = 5f), BoxGroup("Instructions/Tutorial Instructions", true, false)] List<Tutorial> Instructions = new List<Tutorial>();

    void Start()
    {
        InitializeTutorial();
        QueueInstruction();
    }

    #region DEFAULT_METHODS
    /// <summary>
    /// InitializeTutorial method is called In the Start Method on initialization of scene
    /// </summary>
    void InitializeTutorial()
    {
        TutorialPanel.SetActive(false);
        Delay = new WaitForSeconds(InstructionDelay);
        for(int i = 0; i < Instructions.Count; i++)
        {
            // Each instruction needs a Button among its children; pressing it advances the queue.
            Instructions[i].Instruction.GetComponentInChildren<Button>().onClick.AddListener(() => {
                QueueInstruction();
            });

            Instructions[i].Instruction.SetActive(false);
            // The original parent is stored before any reparenting so ResetParents can put the
            // target back.
            Instructions[i].ParentCache = Instructions[i].TargetObject.transform.parent;
        }
    }

    /// <summary>
    /// QueueInstruction method is added to every instruction panel's next/close button OnClick event method.
    /// </summary>
    public void QueueInstruction()
    {
        // Normal time is restored first, because the WaitForSeconds delay runs on scaled time and
        // would stall at TimeScale 0.
        Time.timeScale = 1f;
        ResetParents();
        TutorialPanel.SetActive(false);
        // Once the last instruction has been shown, a press reports one objective instead of
        // advancing. With an empty list, Start reports it right away.
        if (count != Instructions.Count)
        {
            count++;
            StartCoroutine(ShowNextInstruction());
        }
        else if (count == Instructions.Count)
        {
            GameManager.Instance.ObjectiveComplete();
        }
    }

    /// <summary>
    /// ShowNextInstruction Coroutine is called at the end of QueueInstruction method
    /// </summary>
    /// <returns>
    /// Shows the Tutorial Instruction on the Screen
    /// </returns>
    IEnumerator ShowNextInstruction()
    {
        yield return Delay;
        TutorialPanel.SetActive(true);
        // Time is slowed only after the delay. Unity UI buttons still respond at 0, so the player
        // can always continue.
        Time.timeScale = TimeScale;
        for(int i = 0; i < Instructions.Count; i++)
        {
            if (count == Instructions[i].QueueID)
            {
                Instructions[i].Instruction.SetActive(true);
                // The target is moved under the panel while its instruction shows and is restored
                // on the next press.
                Instructions[i].TargetObject.SetParent(TutorialPanel.transform);
            }
            else
            {
                Instructions[i].Instruction.SetActive(false);
            }
        }
    }

    /// <summary>
    /// ResetParents method simply loops through each and every instruction to find the target GameObject and reassign it to it's earlier parent
    /// </summary>
    void ResetParents()
    {
        for (int i = 0; i < Instructions.Count; i++)
        {
            Instructions[i].TargetObject.SetParent(Instructions[i].ParentCache.transform);
        }
    }

	#endregion
}
