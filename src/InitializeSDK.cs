using UnityEngine;


public class InitializeSDK : MonoBehaviour {

	//ids set from designers dashboard
 	public string AdmobInter;
	public string AdmobBanner;

	// Use this for initialization
	void Start () {

		PlayerPrefs.SetString ("AdmobInter", AdmobInter);
		PlayerPrefs.SetString ("AdmobBanner", AdmobBanner);

	} // end start()


	// Update is called once per frame
	void Update () {
	
	} //end Update()



} //end InitializeSDK
