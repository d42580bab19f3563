using UnityEngine;
using UnityEngine.UI;
using Utility;

public class InventoryDisplayModeWindow : MonoBehaviour
{
    public Button classic;
    public Button Full;

    public void OnClassicClick()
    {
        InventoryLayout.Instance.DisplayMode = InventoryDisplayModeType.Classic;
        // OnEnable is reused to repaint: the selected mode shows yellow and the other white. Any
        // mode other than Classic highlights Full.
        OnEnable();
    }

    public void OnFullClick()
    {
        InventoryLayout.Instance.DisplayMode = InventoryDisplayModeType.Full;
        OnEnable();
    }

    void OnEnable()
    {
        if (InventoryLayout.Instance.DisplayMode == InventoryDisplayModeType.Classic)
        {
            classic.image.color = Color.yellow;
            Full.image.color = Color.white;
        }
        else
        {
            classic.image.color = Color.white;
            Full.image.color = Color.yellow;
        }
    }
}
