using UnityEngine;

public class ArrowDirection : MonoBehaviour {

	public Transform[] target;
	public float rotationSpeed;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		this.transform.rotation = Quaternion.Slerp (this.transform.rotation, Quaternion.LookRotation (target[PlayerPrefs.GetInt("objectives")].position - this.transform.position),rotationSpeed*Time.deltaTime);
	}
}
