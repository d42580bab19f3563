/*
 * Reusable yes or no dialog. Open sets the title and text, stores the action and shows the window.
 * Yes runs the stored action and then hides the window, while No hides it without running the
 * action. Each Open replaces the previously stored action.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class ConfirmationWindow : MonoBehaviour
{
    public Text windowTitle;
    public Text confirmationMessage;
    UnityEngine.Events.UnityAction yesAction;

    public void Open(string title, string confirmationText, UnityEngine.Events.UnityAction yesAction)
    {
        windowTitle.text = title;
        confirmationMessage.text = confirmationText;
        this.yesAction = yesAction;

        gameObject.SetActive(true);
    }

    public void OnClickYes()
    {
        yesAction.Invoke();  
        gameObject.SetActive(false);
    }

    public void OnClickNo()
    {
        gameObject.SetActive(false);
    }
}
