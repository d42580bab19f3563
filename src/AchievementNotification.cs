/*
 * Shows a timed pop-up when any of five achievements ranks up or when ascension gains points after
 * a restart. Start subscribes a handler to each of these events. The achievement handlers all pass
 * their achievement to one method, which writes the text and restarts the in-and-out motion with
 * one second of animation and five of stop time.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementNotification : MonoBehaviour {
  public Text notificationText;
  public InAndOutMotion motionScript;
  
  void Start () {
    Achievements.Instance[AchievementType.Money].AchievementLeveledUp.AddListener(() => OnMoneyAchievementLeveledUp());
    Achievements.Instance[AchievementType.Metal].AchievementLeveledUp.AddListener(() => OnMetalAchievementLeveledUp());
    Achievements.Instance[AchievementType.Enchantment].AchievementLeveledUp.AddListener(() => OnEnchantmentAchievementLeveledUp());
    Achievements.Instance[AchievementType.ItemSold].AchievementLeveledUp.AddListener(() => OnItemSoldAchievementLeveledUp());
    Achievements.Instance[AchievementType.BusinessLevel].AchievementLeveledUp.AddListener(() => OnBusinessLevelAchievementLeveledUp());
    Ascension.Instance.MorePointAfterAscension.AddListener(() => OnMorePointsAfterRestart());
  }

  void LevelUpNotification(Achievement achievement) {
    // A rank-up that arrives while loading, or while an earlier pop-up is still moving, is dropped
    // rather than queued.
    if (!Control.Instance.IsLoading && !motionScript.IsInMotion) {
      notificationText.text = string.Format("Achieved : {0}", achievement.Name);
      motionScript.animationTime = 1f;
      motionScript.animationTimeStop = 5f;
      motionScript.Reset();
    }
  }

  void OnMoneyAchievementLeveledUp() {
    LevelUpNotification(Achievements.Instance[AchievementType.Money]);
  }

  void OnMetalAchievementLeveledUp() {
    LevelUpNotification(Achievements.Instance[AchievementType.Metal]);
  }

  void OnEnchantmentAchievementLeveledUp() {
    LevelUpNotification(Achievements.Instance[AchievementType.Enchantment]);
  }

  void OnItemSoldAchievementLeveledUp() {
    LevelUpNotification(Achievements.Instance[AchievementType.ItemSold]);
  }

  void OnBusinessLevelAchievementLeveledUp() {
    LevelUpNotification(Achievements.Instance[AchievementType.BusinessLevel]);
  }

  void OnMorePointsAfterRestart() {
    // Unlike rank-ups, this pop-up does not wait for a running motion and overwrites its text. At
    // ascension level 0 it only announces that ascension is open.
    if (!Control.Instance.IsLoading) {
      if (Ascension.Instance.Level == 0) {
        notificationText.text = string.Format("Ascension is now available");
      } else {
        notificationText.text = string.Format("Ascension level {0} available", NiceNumber.Print(Ascension.Instance.LevelAfterRestart));
      }
      motionScript.animationTime = 1f;
      motionScript.animationTimeStop = 5f;
      motionScript.Reset();
    }
  }
}
