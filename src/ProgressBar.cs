/*
 * Fills a bar from its worker's PublicProgress every frame, and shakes it when the worker reports
 * a critical hit if the critical-hit option is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{

  public ShakeItUI shakeScript;
  public Image fullProgressBar;

  WorkerHelper workerHelper;

  public void Initialize (WorkerType workerType)
	{
		workerHelper = new WorkerHelper (workerType);
    workerHelper.WorkerControl.CriticalHitOccur.AddListener (() => CriticalHitOccur ());
	}

  private void Update ()
  {
    // fillAmount is a float in the 0 to 1 range, hence the cast.
    fullProgressBar.fillAmount = (float)workerHelper.WorkerControl.PublicProgress;
  }

  void CriticalHitOccur ()
  {
    if (Utility.Singleton<Control>.Instance.data.Options.CriticalVisible) {
      shakeScript.Shake ();
    }
  }
}
