/*
 * Shows one achievement's rank, description and progress bar, binding to it in Initialize and
 * redrawing whenever it raises its change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour {
  public Text rank;
  public Text description;
  public Text progressDescription;
  public Image progressBar;

  private Achievement linkedAchievement;

  public void Initialize(AchievementType type) {
    linkedAchievement = Achievements.Instance[type];
    linkedAchievement.AchievementChanged.AddListener(() => OnAchievementChanged());
    // Draw once now so the panel is filled before any change arrives.
    OnAchievementChanged();
  }

  public void OnAchievementChanged() {
    rank.text = string.Format("Rank : {0}", linkedAchievement.Level);
    progressDescription.text = linkedAchievement.ProgressDescription;
    progressBar.fillAmount = (float) linkedAchievement.ProgressValue;
    description.text = linkedAchievement.Description;
  }
}
