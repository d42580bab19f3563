/*
 * Fills this object at Start with one AscensionSkillColumn per WorkerType value. Together with
 * each column's buttons, this forms a grid covering every pair of worker type and skill type.
 */
using UnityEngine;

public class AscensionSkillPanel : MonoBehaviour
{
    public GameObject ascensionSkillColumnPrefab;

    void Start()
    {
        foreach (WorkerType workerType in System.Enum.GetValues(typeof(WorkerType)))
        {
            var ascensionSkillColumn = Instantiate(ascensionSkillColumnPrefab);
            ascensionSkillColumn.transform.SetParent(transform, false);

            ascensionSkillColumn.GetComponent<AscensionSkillColumn>().Initialize(workerType);
        }
    }
}
