/*
 * Each frame, when the child count changes, sets its RectTransform to the first child's width and
 * that child's height times the count; with no children it records the count and keeps the old
 * size.
 */
using UnityEngine;

public class ScaleWithChildAmount : MonoBehaviour
{
	private int lastChildCount;
	
	private void Update ()
	{
		if (lastChildCount != transform.childCount) {
			lastChildCount = transform.childCount;
			if (lastChildCount > 0) {
				Vector2 tempvect = transform.GetChild (0).GetComponent<RectTransform>().sizeDelta;
				GetComponent<RectTransform>().sizeDelta = new Vector2 (tempvect.x, tempvect.y * lastChildCount);
			}
		}
	}
}
