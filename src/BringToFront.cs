/*
 * Moves this object to last sibling on each enable, so the UI draws it on top.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour {

	public void OnEnable(){
		this.transform.SetAsLastSibling();	
	}
}
