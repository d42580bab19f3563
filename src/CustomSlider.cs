using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomSlider : Slider {

	public void OnBoundedDrag(PointerEventData eventData, RectTransform RT){
		// Get the drag position

		var  dragPos	= eventData.position;
		
		// The bounds are centred on the drag point itself, so the clamp below never changes the
		// position.
		var left 		= dragPos.x - RT.rect.width/2;
		var right 		= dragPos.x + RT.rect.width/2;
		var bottom 		= dragPos.y - RT.rect.height/2;
		var top 		= dragPos.y + RT.rect.height/2;
	
		// Set the new position
		eventData.position = new Vector2(Mathf.Min(right,Mathf.Max(left,dragPos.x)),
		                                 Mathf.Min(top,Mathf.Max(bottom,dragPos.y)));
	
		// Allow the standard slider drag processing to continue
		base.OnDrag(eventData);
	}
}
