/*
 * Hides a panel when a press both starts and ends on this object by moving the panel far
 * off-screen, and brings it back on request. Show starts a coroutine that fires WillShow, waits
 * 0.3 seconds, returns the panel to the anchor origin, waits one more frame, then fires ShowNow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.Events;

public class HideOnClickOutside : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private bool pointerDownAndValid = false;

	public UnityEvent WillShow = new UnityEvent();
	public UnityEvent ShowNow = new UnityEvent();

	public void OnPointerDown(PointerEventData eventData) {
		if (eventData.pointerEnter == gameObject) {
			pointerDownAndValid = true;
		} else {
			pointerDownAndValid = false;
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		// A release hides the panel only if the matching press was also on this object; a press
		// that starts elsewhere leaves the flag false, so its release does nothing.
		if (eventData.pointerEnter == gameObject && pointerDownAndValid) {
			transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(99999f, 99999f, 99999f);
		} else {
			pointerDownAndValid = false;
		}
	}

	public void Show() {
		StartCoroutine(ShowSoon());
	}

	IEnumerator ShowSoon() {
		WillShow.Invoke();

		yield return new WaitForSeconds(0.3f);

		transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

		yield return null;

		ShowNow.Invoke();
	}
}
