/*
 * Toggles between plus and minus modes for skill points. A click flips CurrentModifier, which also
 * raises selectedSkillChanged, and the button then shows green with + or red with -.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscensionSkillModifierButton : MonoBehaviour
{
    public Text modifier;
    
    public void OnClick()
    {
        if (AscensionSkillManager.Instance.CurrentModifier == AscensionSkillModifier.Plus)
        {
            AscensionSkillManager.Instance.CurrentModifier = AscensionSkillModifier.Minus;
        }
        else
        {
            AscensionSkillManager.Instance.CurrentModifier = AscensionSkillModifier.Plus;
        }

        UpdateColor();
    }

    void Start()
    {
        UpdateColor();
    }

    void UpdateColor()
    {
        // Any value other than Plus is shown as minus, and OnClick switches any such value to
        // Plus.
        if (AscensionSkillManager.Instance.CurrentModifier != AscensionSkillModifier.Plus)
        {
            GetComponent<Image>().color = new Color(1, 0.5f, 0.5f);
            modifier.text = "-";
        }
        else
        {
            GetComponent<Image>().color = new Color(0.5f, 1, 0.5f);
            modifier.text = "+";
        }
    }
}
