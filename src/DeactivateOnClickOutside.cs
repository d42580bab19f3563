/*
 * Deactivates this object when a press and its release both have this object itself, and not a
 * child or anything else, under the pointer; a release anywhere else clears the pending press.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DeactivateOnClickOutside : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

	private bool	pointerDownAndValid = false;

	public void OnPointerDown (PointerEventData eventData) {
		if(eventData.pointerEnter == this.gameObject) {
			pointerDownAndValid = true;
		} else {
			pointerDownAndValid = false;
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		if(eventData.pointerEnter == this.gameObject && pointerDownAndValid) {
			this.gameObject.SetActive(false);
		} else {
			pointerDownAndValid = false;
		}
	}
}
