using UnityEngine;

public class DB : MonoBehaviour {
	int onLoadPlace;
	public int DefaultLoad;

	int onPausePlace = 1;
	public int DefaultPause;

	int onGameOverPlace = 2;
	public int DefaultGameOver;

	int onLevelClearPlace = 3;
	public int DefaultLevelClear;

	int onRewardVideoPlace = 4;
	public int DefaultReward;

	string[] AdNetworks = {"",
		"Admob",
		"Heyzap Interstitial",
		"Chartboost Interstitial",
		"Heyzap Video",
		"Unity Ads",
		"Chartboost Reward",
		"Heyzap Reward",
		"Leadbolt"};




	// Use this for initialization
	void Start () {

		/*this conditional statement is to avoid any error in case the value 
		 * has not been saved by the server. 
		 * Once server is ready, the casse will be cleared and
		 * ads will be set accoring to the server
		 */ 

		if (!keyExists ("onLoad")) {
			PlayerPrefs.SetString ("onLoad", DefaultLoad.ToString ());
		}
		if (!keyExists ("onPause")) {
			PlayerPrefs.SetString ("onPause", DefaultPause.ToString ());
		}
		if (!keyExists ("onGameOver")) {
			PlayerPrefs.SetString ("onGameOver", DefaultGameOver.ToString ());
		}
		if (!keyExists ("onLevelClear")) {
			PlayerPrefs.SetString ("onLevelClear", DefaultLevelClear.ToString ());
		}
		if (!keyExists ("onRewardVideo")) {
			PlayerPrefs.SetString ("onRewardVideo", DefaultReward.ToString ());
		}

	}//end Start()



	// Update is called once per frame
	void Update () {
	
	}//end Update()


	bool keyExists(string keyID){
		if (PlayerPrefs.HasKey (keyID))
			return true;
		else
			return false;
	}


}//DB Class
