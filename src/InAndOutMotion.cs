/*
 * Moves a UI element out by deltaPosition along one axis, holds it there for animationTimeStop
 * seconds, then brings it back, with both legs on a single parabola. At the end it snaps to the
 * base position and disables itself, so IsInMotion reads false until Reset re-enables it. Awake
 * records the base position that Reset and the final snap return to.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAndOutMotion : MonoBehaviour {

	public float animationTime = 1f;
	public float deltaPosition;
	public float animationTimeStop = 5f;
	public bool isYMovement = true;

	float currentTime = 0f;
	float totalTime = 0f;
	Vector2 basePosition;
	RectTransform rectTransform;

	/// <summary>
	/// Before Awake, as when the editor resets the component, there is no position to put back.
	/// </summary>
	public void Reset() {
		currentTime = 0f;
		totalTime = 0f;
		if (rectTransform != null) {
			rectTransform.anchoredPosition = basePosition;
		}
		enabled = true;
	}

	/// <summary>
	/// True from Reset or enabling until the return leg finishes and Update disables the component.
	/// </summary>
	public bool IsInMotion {
		get { return enabled; }
	}

	void Awake() {
		rectTransform = GetComponent<RectTransform>();

		basePosition = rectTransform.anchoredPosition;
	}

	void Update () {
		totalTime += Time.deltaTime;

		if (totalTime < animationTime) {
			currentTime += Time.deltaTime;

			ApplyMovement();
			
		}
        // During the pause currentTime stays at animationTime, the parabola's peak, so the element
        // holds at deltaPosition; this leg carries the same curve from the peak back toward zero.
        if (totalTime > animationTime + animationTimeStop && totalTime < 2 * animationTime + animationTimeStop) {
			currentTime += Time.deltaTime;
			
			ApplyMovement();
        }
        // Frame steps rarely land exactly on the curve's end, so the final snap clears any
        // leftover offset before the component turns itself off.
        if (totalTime > 2 * animationTime + animationTimeStop) {
			rectTransform.anchoredPosition = basePosition;
			enabled = false;
        }
	}

	void ApplyMovement()
    {
		if (isYMovement) {
			rectTransform.anchoredPosition = new Vector2(
				basePosition.x,
				GetPosition(currentTime, deltaPosition, animationTime * 2f) + basePosition.y);
		} else {
			rectTransform.anchoredPosition = new Vector2(
				GetPosition(currentTime, deltaPosition, animationTime * 2f) + basePosition.x,
				basePosition.y);
		}
    }

    static float GetPosition(float currentTime, float distanceMax, float timeMax) {
		// Equals 0 at t = 0 and t = timeMax and peaks at distanceMax when t = timeMax/2; e.g. d =
		// 10, timeMax = 2, t = 1 gives -40/4 + 40/2 = 10.
		return -4 * distanceMax * currentTime * currentTime / (timeMax * timeMax) + 4 * distanceMax * currentTime / (timeMax);
    }
}
