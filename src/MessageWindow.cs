using UnityEngine;
using UnityEngine.UI;

public class MessageWindow : MonoBehaviour
{
    public Text windowTitle;
    public Text message;

    /// <summary>
    /// Each call replaces the texts shown, so only the last message stays on screen.
    /// </summary>
    public void Open(string title, string messageText)
    {
        windowTitle.text = title;
        message.text = messageText;

        gameObject.SetActive(true);
    }

    public void OnClickOk()
    {
        gameObject.SetActive(false);
    }
}
