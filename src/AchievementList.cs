/*
 * Fills this object with one achievement panel per achievement type when it starts, and makes the
 * achievements reload their data each time it is enabled.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class AchievementList : MonoBehaviour {
  public GameObject achievementPanelPrefab;

  void Start() {
    foreach (AchievementType type in Enum.GetValues(typeof(AchievementType))) {
      GameObject panel = Instantiate(achievementPanelPrefab);
      panel.transform.SetParent(transform, false);
      panel.GetComponent<AchievementPanel>().Initialize(type);
    }
  }

  void OnEnable() {
    Achievements.Instance.ReloadData();
  }
}
