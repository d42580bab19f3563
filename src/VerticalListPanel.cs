/*
 * Lays out children in a single column of fixed-height rows and sizes this panel to fit them.
 * Start adds a one-column GridLayoutGroup with cells as wide as the panel, then sets the height
 * and moves the panel to its starting position. Update redoes the height and clamps the position
 * whenever the child count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class VerticalListPanel : MonoBehaviour {

	public float lineHeight = 120f;
	public float spacing;

	int lastChildCount;

	// Use this for initialization
	void Start () {
		var grid  = gameObject.AddComponent<GridLayoutGroup>();

		grid.cellSize = new Vector2(GetComponent<RectTransform>().rect.width, lineHeight);
		grid.spacing = new Vector2(0f, spacing);
		grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
		grid.constraintCount = 1;

		// The cast applies before the division, so spacing 15.8 gives 15/2 = 7 on each side.
		grid.padding.top = (int)spacing/2;
		grid.padding.bottom = (int)spacing/2;

		lastChildCount = transform.childCount;

		UpdateList();
		UpdatePosition(true);
	}
	
	void Update () {
		if (lastChildCount != transform.childCount) {
			lastChildCount = transform.childCount;

			UpdateList();
			UpdatePosition(false);
		}
	}

	void UpdateList()
    {
		var rectTransform = GetComponent<RectTransform>();

		float originalWidth = rectTransform.rect.width;
		// Rows, gaps between them, and one extra spacing for the two half paddings; 3 children of
		// 120 with spacing 10 give 360 + 20 + 10 = 390, and zero children give 0.
		rectTransform.sizeDelta = new Vector2(originalWidth, lineHeight * lastChildCount + spacing * (lastChildCount - 1) + spacing);
    }

	/// <summary>
	/// e.g. height 390 in a parent of 200: a reset puts y at -(390 - 100) = -290, while later
	/// updates only pull y down to at most 100 + 390 - 200 = 290.
	/// </summary>
	void UpdatePosition (bool resetToTop) {
		var rectTransform = GetComponent<RectTransform>();

		Vector2 original = rectTransform.anchoredPosition;

		float height = rectTransform.rect.height;
		float parentHeight = transform.parent.GetComponent<RectTransform>().rect.height;

		if (resetToTop) {
			rectTransform.anchoredPosition = new Vector2(original.x, -(height - parentHeight / 2f));
        } else {
			// A list no taller than its parent is pinned at half the parent height.
			if (height <= parentHeight) {
				rectTransform.anchoredPosition = new Vector2(original.x, parentHeight / 2f);
			} else {
				if (parentHeight / 2 + height - parentHeight < rectTransform.anchoredPosition.y) {
					rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, parentHeight / 2 + height - parentHeight);
				}
			}
			
        }
	}
}
