using UnityEngine;

/// <summary>
/// Localization of Text. 
/// </summary>
public class LocalizationText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
