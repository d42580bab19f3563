using UnityEngine;

public class HideIf : MonoBehaviour
{
    public RuntimePlatform[] platforms;

    /// <summary>
    /// Runs once at start and hides the object on any listed platform; an empty list leaves it
    /// visible.
    /// </summary>
    void Start()
    {
        bool display = true;

        foreach (var platform in platforms)
        {
            if (Application.platform == platform)
            {
                display = false;
            }
        }

        if (!display)
        {
            gameObject.SetActive(false);
        }
    }
}
