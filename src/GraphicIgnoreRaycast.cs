/*
 * Makes every canvas raycast miss this object, so pointer events pass through it to whatever lies
 * behind.
 */
using UnityEngine;

public class GraphicIgnoreRaycast: MonoBehaviour, ICanvasRaycastFilter {

	public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) {
		return false;
	}
}
