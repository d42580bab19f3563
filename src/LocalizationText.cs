using UnityEngine;

/// <summary>
/// Localization of Text. 
/// </summary>
public class LocalizationText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The game ships no localized texts, so the text loading ends at once.
        Control.Instance.isTextLoading = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
