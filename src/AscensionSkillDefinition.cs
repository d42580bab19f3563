/*
 * Keeps a text field showing the definition of the skill currently selected in
 * AscensionSkillManager, refreshing it once at Start and again whenever the selection or modifier
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscensionSkillDefinition : MonoBehaviour
{
    public Text definition;

    void Start()
    {
        AscensionSkillManager.Instance.selectedSkillChanged.AddListener(() => { OnSelectedSkillChanged(); });
        OnSelectedSkillChanged();
    }

    public void OnSelectedSkillChanged()
    {
        definition.text = AscensionSkills.Instance[AscensionSkillManager.Instance.CurrentWorkerType, AscensionSkillManager.Instance.CurrentSkillType].Definition;
    }
}
