using UnityEngine;

public class HeartBeatEffect : MonoBehaviour {

	RectTransform rt;

	// Use this for initialization
	void Start () {
		rt = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		// Scale swings between 1.0 and 1.2 around 1.1. At 7 radians per second, one beat takes 2π
		// / 7, about 0.9 seconds.
		float factor = 1.1f + 0.1f * (Mathf.Sin(Time.time * 7.0f + 0.0f));
		rt.localScale = new Vector3(factor, factor, 1);
	}
}
