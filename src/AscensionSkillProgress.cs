/*
 * Shows how far the ascension level is toward the next skill point target. The values are read
 * only in OnEnable, so the display updates only when the object is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscensionSkillProgress : MonoBehaviour
{
    public Text progress;
    public Text progressBarText;
    public Image progressBarImage;

    void OnEnable()
    {
        progress.text = string.Format("Target level for +2 Points : ");
        progressBarText.text = string.Format("{0}/{1}", NiceNumber.Print(Ascension.Instance.Level), NiceNumber.Print(AscensionSkills.Instance.NextTarget));
        // A NextTarget of zero fills nothing, which avoids a division by zero.
        progressBarImage.fillAmount = AscensionSkills.Instance.NextTarget == 0 ? 0 : (float)(Ascension.Instance.Level / AscensionSkills.Instance.NextTarget);
    }
}
