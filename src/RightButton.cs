/*
 * Steps a worker's selection forward, with Ctrl letting the blacksmith jump up to five entries. It
 * tints itself yellow when a higher selection becomes available. The tint clears on the first
 * forward click or when LeftButton calls DisableNewSelection. Update disables the button during
 * the tutorial and at the last selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightButton : MonoBehaviour
{

  WorkerHelper workerHelper;
  /// <summary>
  /// Highest MaxSelectionId seen so far; it starts at 0, so the first Update that sees a larger max
  /// counts as an unlock.
  /// </summary>
  int lastMaxSelectionId;
  /// <summary>
  /// Starts true in Initialize, so the first unlock seen after start sets no tint; only unlocks
  /// after the player has moved right or left turn the button yellow.
  /// </summary>
  bool isNextSelectionIdNew;

  public void Initialize (WorkerType workerType)
	{
		workerHelper = new WorkerHelper (workerType);
    isNextSelectionIdNew = true;
	}

  public void OnClick ()
  {
    if (workerHelper.WorkerControl.CanMoveSelection (1)) {
      workerHelper.WorkerControl.MoveSelection (1);
      if (Input.GetKey (KeyCode.LeftControl) || Input.GetKey (KeyCode.RightControl)) {
        if (workerHelper.workerType == WorkerType.blacksmith) {
          for (int i = 0; i < 4; ++i) {
            if (workerHelper.WorkerControl.CanMoveSelection (1)) {
              workerHelper.WorkerControl.MoveSelection (1);
            }
          }
        }
      }

      if (isNextSelectionIdNew) {
        isNextSelectionIdNew = false;
        GetComponent<Image>().color = Color.white;
      }
    }
  }

  public void DisableNewSelection ()
  {
    isNextSelectionIdNew = false;
    GetComponent<Image>().color = Color.white;
  }

  private void Update ()
  {
    if (Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId < 5) {
      GetComponent<Button>().interactable = false;
      return;
    }

    if (workerHelper.SelectionId == workerHelper.MaxSelectionId) {
      GetComponent<Button>().interactable = false;
    } else {
      GetComponent<Button>().interactable = true;

      // Checked only when not at the last selection; for example, a max rising from 3 to 4 while
      // the flag is false tints the button and sets the flag until the next forward click.
      if (workerHelper.MaxSelectionId > lastMaxSelectionId) {
        if (!isNextSelectionIdNew) {
          GetComponent<Image>().color = new Color(1, 1, 0.6f);
        }
        lastMaxSelectionId = workerHelper.MaxSelectionId;
        isNextSelectionIdNew = true;
      }
    }
  }
}
