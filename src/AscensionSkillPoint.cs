/*
 * Rewrites the label every frame as available skill points over total skill points, with both
 * numbers formatted through NiceNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscensionSkillPoint : MonoBehaviour
{
    public Text point;

    void Update()
    {
        point.text = string.Format("Points : {0}/{1}", NiceNumber.Print(AscensionSkills.Instance.SkillPointAmount), NiceNumber.Print(AscensionSkills.Instance.TotalSkillPoint));
    }
}
