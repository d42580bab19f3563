/*
 * Steps a worker's selection one entry back, and with Ctrl held on the blacksmith steps up to four
 * more. Clicking also tells the paired RightButton to drop its new-selection highlight. Update
 * disables the button during the tutorial and at selection zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftButton : MonoBehaviour
{

  public RightButton rightButton;

  WorkerHelper workerHelper;
  Button button;

  public void Initialize (WorkerType workerType)
	{
		workerHelper = new WorkerHelper (workerType);
	}

  public void OnClick ()
  {
    // Each step is guarded by CanMoveSelection, so the loop stops quietly at the lower bound; with
    // Ctrl the button moves at most five entries.
    if (workerHelper.WorkerControl.CanMoveSelection (-1)) {
      rightButton.DisableNewSelection ();
      workerHelper.WorkerControl.MoveSelection (-1);
      if (Input.GetKey (KeyCode.LeftControl) || Input.GetKey (KeyCode.RightControl)) {
        if (workerHelper.workerType == WorkerType.blacksmith) {
          for (int i = 0; i < 4; ++i) {
            if (workerHelper.WorkerControl.CanMoveSelection (-1)) {
              workerHelper.WorkerControl.MoveSelection (-1);
            }
          }
        }
      }
    }
  }

  private void Start ()
  {
    button = GetComponent<Button> ();
  }

  private void Update ()
  {
    if (Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId < 5) {
      button.interactable = false;
      return;
    }

    if (workerHelper.SelectionId == 0) {
      button.interactable = false;
    } else {
      button.interactable = true;
    }
  }
}
