/*
 * Shows the worker's progress text every frame, except for the merchant once the ascension level
 * reaches 100, which shows money per second instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressMessage : MonoBehaviour
{

  Text progressMessaage;

  WorkerHelper workerHelper;

  public void Initialize (WorkerType workerType)
	{
		workerHelper = new WorkerHelper (workerType);
	}

  private void Start ()
  {
    progressMessaage = GetComponent<Text> ();
  }

  private void Update ()
  {
    if (workerHelper.workerType == WorkerType.merchant && Ascension.Instance.Level >= 100) {
      // The cast requires the merchant's WorkerControl to be a SellingControl; any other type
      // throws here.
      progressMessaage.text = ((SellingControl)workerHelper.WorkerControl).MoneyPerSecond;
    } else {
      progressMessaage.text = workerHelper.WorkerControl.ProgressMessage;
    }
  }
}
