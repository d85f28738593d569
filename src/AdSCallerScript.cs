using UnityEngine;
using GoogleMobileAds.Api;


public class AdSCallerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("ShowAds",0);
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("ShowAds") == 1) {
			PlayerPrefs.SetInt ("Pause", 1);
			PlayerPrefs.SetInt ("ShowAds", 0);
		}
	}
}
