/*
 * Jitters a UI element around its resting anchored position for shakeDuration seconds after Shake
 * is called. Start records the rest position, and each frame resets to it and then adds a random
 * offset of up to maxDistance on each axis. On the first frame after the time runs out, the
 * element is left at rest and shaking stops.
 */
using UnityEngine;

public class ShakeItUI : MonoBehaviour {

	public float maxDistance = 2f;
	public float shakeDuration = 0.1f;

	Vector2 originalPosition = Vector2.zero;

	float shakeDurationLeft;
	bool isShaking = false;

	public void Shake() {
		shakeDurationLeft = shakeDuration;
		isShaking = true;
	}

	// Use this for initialization
	void Start () {
		originalPosition = transform.GetComponent<RectTransform>().anchoredPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (isShaking) {
			RectTransform rectTransform = transform.GetComponent<RectTransform>();

			// Resetting first keeps the offsets from adding up, so the element never strays more
			// than maxDistance per axis.
			rectTransform.anchoredPosition = originalPosition;

			if (shakeDurationLeft > 0f) {
				Vector2 currentOffset = new Vector2(
					(Random.value * 2 * maxDistance) - maxDistance,
	                (Random.value * 2 * maxDistance) - maxDistance
				);

				rectTransform.anchoredPosition += currentOffset;

				shakeDurationLeft -= Time.deltaTime;
			} else {
				isShaking = false;
			}
		}
	}
}
