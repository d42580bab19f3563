/*
 * Sizes its RectTransform to the child width and to the child height times the count; a count
 * below one leaves the size unchanged.
 */
using UnityEngine;

public class ScaleWithActiveChildAmount : MonoBehaviour
{

	public void UpdateHeight (int activeChildCount, Vector2 childRect)
	{
		if (activeChildCount > 0) {
			GetComponent<RectTransform> ().sizeDelta = new Vector2 (childRect.x, childRect.y * activeChildCount);
		}
	}
}
