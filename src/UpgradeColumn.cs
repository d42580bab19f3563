/*
 * Builds one worker's upgrade column. Initialize sets the icon for the worker type, then creates
 * one button from the prefab for each UpgradeType value, each bound to this worker and that
 * upgrade. Each call adds a full new set of buttons, so it is meant to run once per column.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeColumn : MonoBehaviour
{

  public Image upgradeIcon;
  public Transform upgradeLayout;
  public Sprite Miner;
  public Sprite Smelter;
  public Sprite Blacksmith;
  public Sprite Enchanter;
  public Sprite Merchant;
  public GameObject upgradeButtonPrefab;

  public void Initialize(WorkerType workerType)
  {
    // A worker type outside these five cases leaves the icon unchanged.
    switch(workerType)
    {
      case WorkerType.miner:
        upgradeIcon.sprite = Miner;
        break;
      case WorkerType.smelter:
        upgradeIcon.sprite = Smelter;
        break;
      case WorkerType.blacksmith:
        upgradeIcon.sprite = Blacksmith;
        break;
      case WorkerType.enchanter:
        upgradeIcon.sprite = Enchanter;
        break;
      case WorkerType.merchant:
        upgradeIcon.sprite = Merchant;
        break;
    }
    foreach (UpgradeType upgradeType in Enum.GetValues(typeof(UpgradeType)))
    {
      GameObject upgradeButton = Instantiate(upgradeButtonPrefab);
      // Passing false keeps the prefab's local position and scale relative to the layout rather
      // than its world position.
      upgradeButton.transform.SetParent(upgradeLayout, false);
      upgradeButton.GetComponent<UpgradeButton>().Initialize(workerType, upgradeType);
    }
  }
}
