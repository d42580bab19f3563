using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CopyrightText : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
    public Text copyright;

    public void OnPointerClick(PointerEventData data)
    {

    }

    public void OnPointerUp(PointerEventData data)
    {

    }

    public void OnPointerDown(PointerEventData data)
    {

    }

    void Start() {
        string platformName = string.Empty;

		// The checks run in order with WebGL first. On any other platform the name stays empty, so
		// the line ends right after the last separator.
		if(Application.platform == RuntimePlatform.WebGLPlayer)
		{
            platformName = "WebGL";
		}
		else if(Application.isWebPlayer)
		{
            platformName = "Web Player";
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
            platformName = "Android";
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
            platformName = "iOS";
		}

        copyright.text = string.Format("© 2015 Bluepeak Studio - version {0} - {1}", Application.version, platformName);
    }
}
