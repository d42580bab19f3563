using UnityEngine;
using Utility;

/// <summary>
/// Holds the windows that scripts open by code rather than by a menu button.
/// </summary>
public class WindowManager : Singleton<WindowManager>
{
    public GameObject MessageWindow;
    public GameObject ConfirmationWindow;
    public GameObject NewsLog;
    public GameObject SelectionWindow;
}
