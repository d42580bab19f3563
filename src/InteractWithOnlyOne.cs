/*
 * Lifts the chosen targets into this overlay object so they sit in front of everything else, then
 * puts them back. SetAbove, run as a coroutine, brings this object and parentTransform to the
 * front, reparents each target under this object while recording its old parent and sibling index,
 * and places hiddenButton on top over the first target or over the whole overlay. A click on
 * hiddenButton restores the targets, hides parentTransform and, when isInteractable, submits the
 * first target's Button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InteractWithOnlyOne : MonoBehaviour {

	public List<GameObject> targets;
	public Button hiddenButton;
	public Transform parentTransform;

	/// <summary>
	/// Kept parallel to targets: entry i holds target i's former sibling index and parent, and
	/// RestorePosition reads them back by the same index.
	/// </summary>
	private List<int> sibblingIndex = new List<int>();
	private List<Transform> parentList = new List<Transform>();

	public bool isInteractable;

	float timeAtActivation;

	public void OnClickHiddenButton() {

		// Clicks within 0.6s of SetAbove are ignored; realtimeSinceStartup is not affected by
		// Time.timeScale, so the delay still runs when the game is paused.
		if (Time.realtimeSinceStartup - timeAtActivation > 0.6) {
			// The restore waits for end of frame, so the submit below reaches the first target
			// while it is still under the overlay.
			StartCoroutine(RestorePosition());

			if (isInteractable) {
				Button button = targets[0].GetComponent<Button>();

				if (button != null) {
					button.OnSubmit(new BaseEventData(EventSystem.current));
				}
			}
		}
	} 

	public IEnumerator SetAbove() {
        yield return new WaitForEndOfFrame();

		transform.localScale = Vector3.one;

		transform.SetAsLastSibling();

		// Cleared so a repeated SetAbove records only the current positions instead of appending
		// to old ones.
		sibblingIndex.Clear();
		parentList.Clear();

		foreach(GameObject target in targets) {
			sibblingIndex.Add(target.transform.GetSiblingIndex());
			parentList.Add(target.transform.parent);
			target.transform.SetParent(transform);
		}

		hiddenButton.transform.SetAsLastSibling();

		if (isInteractable) {
			hiddenButton.GetComponent<RectTransform>().CopyPosition(targets[0].GetComponent<RectTransform>());
		} else {
			hiddenButton.GetComponent<RectTransform>().CopyPosition(GetComponent<RectTransform>());
		}

		parentTransform.localScale = Vector3.one;
		parentTransform.SetAsLastSibling();

		timeAtActivation = Time.realtimeSinceStartup;
	}

	public IEnumerator RestorePosition() {
		yield return new WaitForEndOfFrame();

		// Targets go back in reverse order of removal, which undoes the index shifts caused by
		// removing several children from one parent.
		for (int count = targets.Count - 1; count >= 0; count--) {
			targets[count].transform.SetParent(parentList[count]);
			targets[count].transform.SetSiblingIndex(sibblingIndex[count]);
		}

		parentTransform.gameObject.SetActive(false);
	}
}
