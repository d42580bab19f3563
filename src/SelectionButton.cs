/*
 * Shows a worker's current selection name every frame and, once the tutorial is finished, opens
 * the selection window for that worker on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionButton : MonoBehaviour
{

  public Text selectionName;

  WorkerHelper workerHelper;

  public void Initialize (WorkerType workerType)
	{
		workerHelper = new WorkerHelper (workerType);
	}

  public void OnClick ()
  {
    // Set before the window is activated, so the window finds this worker already chosen.
    Utility.Singleton<SelectionWindowManager>.Instance.WorkerSelected = workerHelper.workerType;
		Utility.Singleton<WindowManager>.Instance.SelectionWindow.SetActive (true);
  }

  private void Update ()
  {
    selectionName.text = workerHelper.SelectionName;

    if(Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId >= 5) {
      GetComponent<Button>().interactable = true;
    } else {
      GetComponent<Button>().interactable = false;
    } 
  }
}
