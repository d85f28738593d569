// Stand-in for the outside camera-path script SplineController, written from StartCamCtrl's use of it:
// it holds the path (the children of `path`, in order) and how long the flight takes.
using UnityEngine;

public class SplineController : MonoBehaviour {

	public Transform path;
	public float duration = 4;
}
