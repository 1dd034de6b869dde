/*
 * Runs a step-by-step tutorial. Start hides every instruction, then each press of a button inside
 * the current instruction calls QueueInstruction. QueueInstruction puts the targets back under
 * their cached parents, waits InstructionDelay seconds, and shows the instruction whose QueueID
 * equals the newly incremented step count. While a step is showing, Time.timeScale drops to
 * TimeScale and the step's TargetObject sits under TutorialPanel; the next press restores scale 1.
 * After the last step, the next press reports GameManager.Instance.ObjectiveComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class GameTutorial : MonoBehaviour
{
    #region Variables
    //Tutorial Settings ---------
    [VerticalGroup("Tutorial", PaddingTop = 5, PaddingBottom = 5)]
    [BoxGroup("Tutorial/Tutorial Settings")]
    [SerializeField] float InstructionDelay;
    [BoxGroup("Tutorial/Tutorial Settings")]
    [Range(0, 1)]
    [SerializeField] float TimeScale;
    /// <summary>
    /// Number of the step last shown, starting at 0. With three instructions, Start sets it to 1
    /// and the first two presses set it to 2 and 3; the third press finds it equal to
    /// Instructions.Count and completes the objective instead.
    /// </summary>
    int count;

    //User-Interface ---------
    [VerticalGroup("UI", PaddingBottom = 5)]
    [FoldoutGroup("UI/UI Panels")]
    [SerializeField] GameObject TutorialPanel;
    [HideInInspector]
    public Transform CacheParent;

    //Instructions ---------
    [VerticalGroup("Instructions", PaddingBottom = 5)]
    [BoxGroup("Instructions/Tutorial Instructions")]
    [ListDrawerSettings(ShowIndexLabels = false, DraggableItems = true, ShowPaging = true, NumberOfItemsPerPage = 10)]
    [OnValueChanged("SpecifyIndex", false)]
    [SerializeField] List<Tutorial> Instructions = new List<Tutorial>();

    WaitForSeconds Delay;
    #endregion
    #region CustomClasses
    [System.Serializable]
    public class Tutorial
    {
        public int QueueID;
        public GameObject Instruction;
        public Transform TargetObject;
        [HideInInspector]
        public Transform ParentCache;
    }
    #endregion
    #region CustomFunctions
    /// <summary>
    /// Runs from the inspector whenever the list changes. It numbers entries 1 to N in list order,
    /// so each QueueID matches the count value at which its step appears.
    /// </summary>
    void SpecifyIndex()
    {
        if (Instructions.Count > 0)
        {
            for (int i = 0; i < Instructions.Count; i++)
            {
                Instructions[i].QueueID = i + 1;
            }
        }
    }
    void Start()
    {
        InitializeTutorial(); QueueInstruction();
    }

    void InitializeTutorial()
    {
        TutorialPanel.SetActive(false);
        Delay = new WaitForSeconds(InstructionDelay);
        for (int i = 0; i < Instructions.Count; i++)
        {
            // Every instruction must have a Button somewhere in its children, because pressing it
            // is what advances the tutorial.
            Instructions[i].Instruction.GetComponentInChildren<Button>().onClick.AddListener(() => { QueueInstruction(); });
            Instructions[i].Instruction.SetActive(false);
            // Remembers the target's own parent so ResetParents can undo the move under
            // TutorialPanel.
            Instructions[i].ParentCache = Instructions[i].TargetObject.transform.parent;
        }
    }

    public void QueueInstruction()
    {
        Time.timeScale = 1;

        ResetParents();

        TutorialPanel.SetActive(false);

        
        // With an empty list, count already equals Instructions.Count on Start, so the objective
        // completes at once.
        if (count != Instructions.Count) { count++; StartCoroutine(ShowNextInstruction()); }
        else if (count == Instructions.Count) { GameManager.Instance.ObjectiveComplete(); }
    }

    IEnumerator ShowNextInstruction()
    {
        // QueueInstruction has just set Time.timeScale to 1, so this scaled delay runs at normal
        // speed.
        yield return Delay;
       

        TutorialPanel.SetActive(true);
        Time.timeScale = TimeScale;
        for (int i = 0; i < Instructions.Count; i++)
        {
            if (count == Instructions[i].QueueID)
            {
                Instructions[i].Instruction.SetActive(true);
                // Moving the target under the panel keeps it in the visible tutorial layer while
                // the rest is covered.
                Instructions[i].TargetObject.SetParent(TutorialPanel.transform);
            }
            else
            {
                Instructions[i].Instruction.SetActive(false);
            }
        }
    }

    void ResetParents()
    {
        for (int i = 0; i < Instructions.Count; i++)
        {
            // Runs on every target, including ones never moved, putting each back under the parent
            // cached at start.
            Instructions[i].TargetObject.SetParent(Instructions[i].ParentCache.transform);
        }
    }
    #endregion
}
