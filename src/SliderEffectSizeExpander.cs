/*
 * Passes presses and drags on this object to the slider's OnBoundedDrag, together with the
 * slider's own RectTransform, so this object's area can also drive the slider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SliderEffectSizeExpander : MonoBehaviour, IPointerDownHandler, IDragHandler
{
	RectTransform sliderRT;
    public CustomSlider slider;
    
    void Start()
    {
        sliderRT = slider.GetComponent<RectTransform>();
    }
    
	public void OnDrag(PointerEventData eventData) {
        slider.OnBoundedDrag(eventData, sliderRT);
	}

	public void OnPointerDown(PointerEventData eventData) {
        slider.OnBoundedDrag(eventData, sliderRT);
	}
}
