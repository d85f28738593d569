// Stand-in for the outside camera-path script SplineInterpolator, written from StartCamCtrl's use of it:
// while it and the SplineController beside it are enabled, it carries its object along the controller's
// path over the controller's duration and stops exactly on the last point.
using UnityEngine;

public class SplineInterpolator : MonoBehaviour {

	private float elapsed;

	void Update () {

		var controller = GetComponent<SplineController>();
		if (!controller.enabled) {
			return;
		}
		elapsed += Time.deltaTime;
		Transform path = controller.path;
		float along = Mathf.Min(elapsed / controller.duration, 1) * (path.childCount - 1);
		int from = (int) Mathf.Min(along, path.childCount - 2);
		transform.position = Vector3.Lerp(path.GetChild(from).position, path.GetChild(from + 1).position, along - from);
	}
}
