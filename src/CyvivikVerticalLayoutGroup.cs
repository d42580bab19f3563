/*
 * On each enable, stacks children downward in steps of the first child's height, and places only
 * children added since the previous enable.
 */
using UnityEngine;
public class CyvivikVerticalLayoutGroup : MonoBehaviour {

	private int childAlreadyPlacedAmount = 0;
	
	void OnEnable () {
		if(this.transform.childCount<=0)
			return;
		float height = this.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
		for(int i=childAlreadyPlacedAmount; i<this.transform.childCount; i++) {
			// A height of 40 puts child 3 at y -120.
			this.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-height*i);
		}
		childAlreadyPlacedAmount = this.transform.childCount;
	}
}
