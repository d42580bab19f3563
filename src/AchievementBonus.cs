/*
 * Shows the achievement bonus on a UI text at ten percent of item value per total achievement
 * level, redrawing it only when that total changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementBonus : MonoBehaviour {
  public Text bonus;

  private long lastTotalLevel;

  void Start() {
    bonus.text = string.Format("Achievements Bonus : +{0:0}% item value", lastTotalLevel * 10);
  }

  void Update() {
    if (lastTotalLevel != Achievements.Instance.TotalLevel) {
      lastTotalLevel = Achievements.Instance.TotalLevel;
      bonus.text = string.Format("Achievements Bonus : +{0:0}% item value", lastTotalLevel * 10);
    }
  }
}
