/*
 * Repeats a button's submit while the pointer is held on it, firing faster the longer the hold
 * lasts. Pointer down and up switch the hold on and off, Update counts the time, and the Button is
 * looked up once in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HoldToMultiClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public float speedFactor = 2f;
	public float minTimeBetweenClick = 0.05f;

	private bool isButtonDown = false;
	private float buttonDownTime = 0;
	private float lastSimulatedClickTime = 0;

	private Button thisButton;


	public void OnPointerDown(PointerEventData data) {
		// Starting at 0.5 keeps the interval formula finite; with speedFactor 2 the first interval
		// is 1/0.25 × 1/2 = 2s, and the click timer also starts at 0.5, so the first repeat comes
		// 1.5s after the press.
		buttonDownTime = 0.5f;
		lastSimulatedClickTime = 0.5f;
		isButtonDown = true;
	}

	public void OnPointerUp(PointerEventData data) {
		isButtonDown = false;
	}

    // Use this for initialization
    void Start () {
		thisButton = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
        if (isButtonDown) {
            buttonDownTime += Time.deltaTime;
			lastSimulatedClickTime += Time.deltaTime;

            // The interval shrinks with the square of hold time but never drops below
            // minTimeBetweenClick; with factor 2, at 2s it is 1/4 × 1/2 = 0.125s, and it reaches
            // the 0.05s floor at about 3.16s.
            float timeBetweenClick = Mathf.Max( (1f / (buttonDownTime * buttonDownTime)) * (1f / speedFactor), minTimeBetweenClick);

			if (lastSimulatedClickTime > timeBetweenClick) {
				thisButton.OnSubmit(new BaseEventData(EventSystem.current));
				lastSimulatedClickTime = 0;
			}
        }
	}
}
