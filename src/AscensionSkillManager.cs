/*
 * Singleton holding the selected worker type and skill type, while the plus or minus modifier
 * lives in AscensionSkills and is only forwarded here. Every setter raises selectedSkillChanged,
 * even when the new value equals the old one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Utility;

public class AscensionSkillManager : Singleton<AscensionSkillManager>
{
    [SerializeField]
    WorkerType currentWorkerType;
    public WorkerType CurrentWorkerType
    {
        get
        {
            return currentWorkerType;
        }
        set
        {
            currentWorkerType = value;
            // Setting the worker type and then the skill type fires the event twice, and listeners
            // on the first call see the new worker paired with the old skill type.
            selectedSkillChanged.Invoke();  
        }
    }
    [SerializeField]
    AscensionSkillType currentSkillType;
    public AscensionSkillType CurrentSkillType
    {
        get
        {
            return currentSkillType;
        }
        set
        {
            currentSkillType = value;
            selectedSkillChanged.Invoke();
        }
    }
    [SerializeField]
    public AscensionSkillModifier CurrentModifier
    {
        get
        {
            return AscensionSkills.Instance.Modifier;
        }
        set
        {
            AscensionSkills.Instance.Modifier = value;
            selectedSkillChanged.Invoke();
        }
    }

    public UnityEvent selectedSkillChanged = new UnityEvent();
}
