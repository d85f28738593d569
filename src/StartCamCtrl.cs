/*
 * Plays an intro fly-through in which spline components on the same object move it from startPos
 * toward endPos, then hands over to gameCam. Awake caches those components so Start can disable
 * them, and they are re-enabled after two seconds.
 */
using UnityEngine;

public class StartCamCtrl : MonoBehaviour {
	
	public Transform startPos, endPos;
	public Camera gameCam;
	private SplineController splineCtrl;
	private SplineInterpolator splineInter;
	private bool stopped;

	void Start () {
		
		stopped = false;
		splineCtrl.enabled = false;
		splineInter.enabled = false;
		transform.position = startPos.position;
		Invoke ("StartInterpolation", 2);

	}

	void Awake () {
	
		splineCtrl = gameObject.GetComponent<SplineController>();
		splineInter = gameObject.GetComponent<SplineInterpolator>();
	}

	void StartInterpolation () {
		
		splineCtrl.enabled = true;
		splineInter.enabled = true;
		
	}
	
	void Update () {

		// Within 2 units of endPos the flight snaps to its end and the handover waits two more
		// seconds; any key press skips straight to the handover.
		if (Vector3.Distance(transform.position, endPos.position) <= 2 && stopped == false) {

			splineCtrl.enabled = false;
			splineInter.enabled = false;
			transform.position = endPos.position;
			Invoke ("DestroyStartCam", 2);
			stopped = true;

		} else if (Input.anyKeyDown) {
			
			DestroyStartCam();
		}
	}

	private void DestroyStartCam () {
	
		GetComponentInChildren<Camera>().enabled = false;
		gameCam.enabled = true;
		CanControlScript.started = true;
		Destroy (gameObject);
	}
}
