/*
 * Shows one ascension skill as a button in the skill grid, linked to the skill for a given worker
 * type and skill type. Initialize must run first: it fetches the skill from AscensionSkills,
 * listens for the skill's changes to keep the name and level label current, and applies the lock
 * state. Clicking, or hovering when not on mobile, selects the skill in AscensionSkillManager, and
 * clicking a skill that is already selected applies a point. Every frame, the tint of an unlocked
 * button reflects whether it is selected and whether its point can change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class AscensionSkillButton : MonoBehaviour, IPointerEnterHandler
{
    public Button button;
    public Text info;

    WorkerType workerType;
    AscensionSkillType skillType;

    IAscensionSkill linkedSkill;

    public void Initialize(WorkerType workerType, AscensionSkillType skillType)
    {
        this.workerType = workerType;
        this.skillType = skillType;

        linkedSkill = AscensionSkills.Instance[workerType, skillType];

        // Each change event from the skill rewrites the label through OnSkillChanged.
        linkedSkill.AscensionSkillChanged.AddListener(() => { OnSkillChanged(); });

        OnSkillChanged();

        if (linkedSkill.Name == "Coming soon")
        {
            button.interactable = false;
            GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }

        // When the object was enabled before Initialize, linkedSkill was still null and OnEnable
        // returned early, so this call applies the lock or unlock state now that the skill is
        // linked.
        OnEnable();
    }

    public void OnSkillChanged()
    {
        // At or above maxLevel the label shows Max instead of the number. The format puts the name
        // first, so a skill at level 3 reads as its name, a line break, then Level: 3.
        if (linkedSkill.Level >= AscensionSkill.maxLevel)
        {
            info.text = string.Format("{1}\nLevel: {0}", "Max", linkedSkill.Name);
        }
        else
        {
            info.text = string.Format("{1}\nLevel: {0}", linkedSkill.Level.ToString(), linkedSkill.Name);
        }
    }
	
	public void OnClick()
    {
        // The first click on a button only selects it, and a click on the button already selected
        // applies the skill. When not on mobile, OnPointerEnter has already selected it on hover,
        // so a single click applies.
        if (AscensionSkillManager.Instance.CurrentWorkerType == workerType && AscensionSkillManager.Instance.CurrentSkillType == skillType)
        {
            if (linkedSkill.CanChangeSkillPoint())
            {
                linkedSkill.ApplySkill();

                // Reassigning the same value still runs the setter, which fires
                // selectedSkillChanged so that listeners such as the definition text refresh after
                // the skill changed.
                AscensionSkillManager.Instance.CurrentWorkerType = AscensionSkillManager.Instance.CurrentWorkerType;
            }
        }
        else
        {
            AscensionSkillManager.Instance.CurrentWorkerType = workerType;
            AscensionSkillManager.Instance.CurrentSkillType = skillType;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!Application.isMobilePlatform)
        {
            AscensionSkillManager.Instance.CurrentWorkerType = workerType;
            AscensionSkillManager.Instance.CurrentSkillType = skillType;
        }
    }

    void OnEnable()
    {
        if (linkedSkill == null)
        {
            return;
        }

        // Checked in order: placeholder skills stay grey whatever the ascension level. Otherwise
        // the skill unlocks once the Ascension level reaches UnlockLevel, and a locked skill shows
        // one of two unlock messages depending on whether UnlockLevel is 32.
        if (linkedSkill.Name == "Coming soon")
        {
            button.interactable = false;
            GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        else if (Ascension.Instance.Level >= linkedSkill.UnlockLevel)
        {
            button.interactable = true;
            GetComponent<Image>().color = Color.white;
            OnSkillChanged();
        }
        else if (linkedSkill.UnlockLevel == 32)
        {
            button.interactable = false;
            GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
            info.text = string.Format("Earn 12 points\nto unlock", NiceNumber.Print(linkedSkill.UnlockLevel));
        }
        else
        {
            button.interactable = false;
            GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
            info.text = string.Format("Earn 36 points\nto unlock", NiceNumber.Print(linkedSkill.UnlockLevel));
        }
    }

    void Update()
    {
        // Locked buttons keep the grey set in OnEnable or Initialize, and only interactable ones
        // are retinted here.
        if(!button.interactable)
        {
            return;
        }

        // The selected skill gets a yellow tint even when no point can change, while an unselected
        // skill turns grey when CanChangeSkillPoint is false.
        if (AscensionSkillManager.Instance.CurrentWorkerType == workerType && AscensionSkillManager.Instance.CurrentSkillType == skillType)
        {
            GetComponent<Image>().color = new Color(1, 1, 0.6f);
            
        }
        else if (!linkedSkill.CanChangeSkillPoint())
        {
            GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        else
        {
            GetComponent<Image>().color = Color.white;
        }
    }
}
