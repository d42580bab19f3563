/*
 * Drives one worker's manual-action button. Initialize binds it to a worker type and listens for
 * that worker's new units so the tutorial can advance. Start picks the icon. Update unlocks the
 * button once the tutorial reaches this worker, and repeats the click while Space is held.
 * Initialize must run before the first Update, which reads workerHelper.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionButton : MonoBehaviour
{

  /// <summary>
  /// Static, so it is shared by every ActionButton; holding Space repeats clicks only on the button
  /// whose worker matches it.
  /// </summary>
  public static WorkerType lastWorkerClicked;

  public Image iconImage;
  public Button button;
  public Sprite Miner;
  public Sprite Smelter;
  public Sprite Blacksmith;
  public Sprite Enchanter;
  public Sprite Merchant;

  static public long sessionClickCount = 0;
  WorkerType workerType;
  WorkerHelper workerHelper;

  public void Initialize (WorkerType workerType)
	{
		workerHelper = new WorkerHelper (workerType);
		this.workerType = workerType;
		workerHelper.WorkerControl.UnitAdded.AddListener (() => OnUnitAdded ());
	}

  /// <summary>
  /// The tutorial moves on when the worker whose turn it is makes its first unit.
  /// </summary>
  void OnUnitAdded ()
  {
    // The tutorial id is compared with the worker type's integer value, so only the worker whose
    // turn it is advances it; later units of the same worker find the id already past and do
    // nothing.
    if (Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId == (int) workerType) {
      Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId++;
    }
  }

  public void OnClick ()
  {
    workerHelper.WorkerControl.ManualAction ();
    sessionClickCount++;
    lastWorkerClicked = workerType;
  }

  private void Start ()
  {
    switch (workerType) {
      case WorkerType.miner:
        iconImage.sprite = Miner;
        break;
      case WorkerType.smelter:
        iconImage.sprite = Smelter;
        break;
      case WorkerType.blacksmith:
        iconImage.sprite = Blacksmith;
        break;
      case WorkerType.enchanter:
        iconImage.sprite = Enchanter;
        break;
      case WorkerType.merchant:
        iconImage.sprite = Merchant;
        break;
    }
  }

  private void Update ()
  {
    // Unlocked once the tutorial is finished (id 5 or more) or has reached this worker's integer
    // value; for example, with id 2, workers whose value is 0 to 2 are usable.
    if (Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId >= 5
    || Utility.Singleton<Control>.Instance.data.GeneralInfo.TutorialId >= (int) workerHelper.workerType) {
      button.interactable = true;
    } else {
      button.interactable = false;
    }
    // GetKey is true on every frame Space is held, so this fires one manual action per frame.
    if (Input.GetKey (KeyCode.Space) && workerType == lastWorkerClicked) {
      OnClick ();
    }
  }
}
