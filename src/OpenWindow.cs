/*
 * Activates the assigned window object whenever this object receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenWindow : MonoBehaviour, IPointerClickHandler {

	public GameObject window;

	public void OnPointerClick(PointerEventData data) {
		window.SetActive(true);
	}
}
