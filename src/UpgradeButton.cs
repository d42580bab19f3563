using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button per worker and upgrade type; a click buys Upgrades.Multiplier levels when money
/// allows.
/// </summary>
public class UpgradeButton : MonoBehaviour
{
    public Button button;
    public Text upgradeName;
    public Text definition;
    public Text cost;

    IUpgrade linkedUpgrade;

    public void Initialize(WorkerType workerType, UpgradeType upgradeType)
    {
        linkedUpgrade = Upgrades.Instance[workerType, upgradeType];

        // Keeps the texts in step with every level or multiplier change.
        linkedUpgrade.UpgradeChanged.AddListener(() => { OnUpgradeChanged(); });

        OnUpgradeChanged();
    }

    public void OnUpgradeChanged()
    {
        upgradeName.text = linkedUpgrade.Name;
        definition.text = linkedUpgrade.Definition;
        cost.text = string.Format("$ {0}", NiceNumber.Print(linkedUpgrade.Cost));
    }

    public void OnClick()
    {
        linkedUpgrade.ApplyUpgrade(Upgrades.Instance.Multiplier);
    }

    void Update()
    {
        // Money changes every frame, so affordability is checked every frame too.
        button.interactable = linkedUpgrade.CanUpgrade(Upgrades.Instance.Multiplier);
    }
}
