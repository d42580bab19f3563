/*
 * Builds one column of the ascension skill grid for a single worker type. It sets the header icon
 * to the sprite matching that worker, then creates one skill button per AscensionSkillType value
 * and initializes each button with this worker type.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscensionSkillColumn : MonoBehaviour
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
        switch (workerType)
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
            // A worker type without a case keeps whatever sprite the prefab's icon already has.
            default:
                break;
        }

        foreach (AscensionSkillType skillType in System.Enum.GetValues(typeof(AscensionSkillType)))
        {
            var button = Instantiate(upgradeButtonPrefab);
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position, so the layout parent places the button.
            button.transform.SetParent(upgradeLayout, false);
            button.GetComponent<AscensionSkillButton>().Initialize(workerType, skillType);
        }
    }
}
