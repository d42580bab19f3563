/*
 * Builds one WorkerPanel per WorkerType value under this object and initializes each panel with
 * its type.
 */
using UnityEngine;

public class WorkerLayout : MonoBehaviour
{
	public GameObject workerPanel;
	// Use this for initialization
	void Start ()
	{
		foreach (WorkerType type in System.Enum.GetValues (typeof(WorkerType))) {
			var panel = Instantiate (workerPanel);
			panel.transform.SetParent (transform, false);
			panel.GetComponent<WorkerPanel> ().Initialize (type);
		}
	}
}
