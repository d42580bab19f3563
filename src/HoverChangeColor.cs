/*
 * Tints this object's UI Image with imageColor while the pointer hovers, and sets it to white when
 * the pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HoverChangeColor : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public Color imageColor;
	private Image image;

	public void OnPointerEnter(PointerEventData data)
	{
		if (image != null)
		{
			image.color = imageColor;
		}
	}

	public void OnPointerExit(PointerEventData data)
	{
		if (image != null)
		{
			image.color = Color.white;
		}
	}

	void Awake()
	{
		// Cached once here; if there is no Image component, both pointer handlers do nothing.
		image = GetComponent<Image>();
	}

}
