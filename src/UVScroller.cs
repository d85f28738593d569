/*
 * Spins its object 3.6 degrees around each axis every frame.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
		transform.Rotate(new Vector3(3.6f, 3.6f, 3.6f));
	}
}
