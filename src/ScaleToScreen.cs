/*
 * Scales this object each frame so a fixed 1920×1280 reference layout fills the current screen,
 * stretching each axis on its own.
 */
using UnityEngine;

public class ScaleToScreen : MonoBehaviour
{
    static Rect screenSize = new Rect(0, 0, 1920, 1280);

    public static Vector3 ConvertVector3(Vector3 vector)
    {
        // Maps a screen pixel into reference units centred on the middle; on a 960-wide screen x =
        // 480 becomes 480/960 × 1920 - 960 = 0.
        return new Vector3(vector.x / Screen.width * screenSize.width - screenSize.width / 2, vector.y / Screen.height * screenSize.height - screenSize.height / 2, 0);
    }

	void Update()
    {
        ScaleCanvas(Screen.width, Screen.height);
    }

    void ScaleCanvas(float width, float height)
    {
        transform.localScale = new Vector3(width / screenSize.width, height / screenSize.height, 1);
    }
}
