using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utility;

/// <summary>
/// Lists every selection of the chosen worker up to its MaxSelectionId; a click on one moves the
/// worker there and closes the window.
/// </summary>
public class SelectionWindowManager : Singleton<SelectionWindowManager>
{
    public Transform selectionLayout;
    public GameObject selectionPrefab;

    List<Button> choices = new List<Button>();
    WorkerHelper workerHelper;

    public WorkerType WorkerSelected
    {
        set
        {
            workerHelper = new WorkerHelper(value);
            RefreshChoices();
        }
    }

    void RefreshChoices()
    {
        // Choice n always stands for selection n; choices past the maximum are hidden.
        for (int id = 0; id <= workerHelper.MaxSelectionId; id++)
        {
            if (id == choices.Count)
            {
                int selectionId = id;
                Button choice = Instantiate(selectionPrefab).GetComponent<Button>();
                choice.transform.SetParent(selectionLayout, false);
                choice.onClick.AddListener(() => OnChoiceClick(selectionId));
                choices.Add(choice);
            }
            choices[id].gameObject.SetActive(true);
            choices[id].GetComponent<Text>().text = workerHelper.GetSelectionName(id);
        }
        for (int id = workerHelper.MaxSelectionId + 1; id < choices.Count; id++)
        {
            choices[id].gameObject.SetActive(false);
        }
    }

    void OnChoiceClick(int selectionId)
    {
        if (workerHelper.WorkerControl.CanMoveToSelection(selectionId))
        {
            workerHelper.WorkerControl.MoveToSelection(selectionId);
        }
        WindowManager.Instance.SelectionWindow.SetActive(false);
    }
}
