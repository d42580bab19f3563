/*
 * Downloads a URL with the legacy WWW class in a coroutine. Set URL before calling start;
 * WWWObject stays null until a download finishes without error, and errors are only logged.
 */
using UnityEngine;
using System.Collections;

public class InternetRequest : MonoBehaviour {

    private WWW wwwObject;
    private string url;

    public WWW WWWObject{
        get
        {
            return wwwObject;
        }
    }

    public string URL{
        get{ return this.url; }
        set{ this.url = value; }
    }

	public void start () {
        StartCoroutine(WaitForRequest(url));
	}

    private IEnumerator WaitForRequest(string url) {
        var www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            wwwObject = www;
        }
        else
        {
            Debug.Log(www.error);
        }
    }
}
