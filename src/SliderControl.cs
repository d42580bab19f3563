/*
 * Jumps the assigned slider to a preset value as soon as a pointer is pressed on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SliderControl : MonoBehaviour, IPointerDownHandler {

	public Slider slider;
	public float valueToSet;

	public void OnPointerDown(PointerEventData data) {
		slider.value = valueToSet;
	}
}
