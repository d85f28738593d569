using UnityEngine;
using GoogleMobileAds.Api;

public class AdCallerScript : MonoBehaviour {

	public bool launchAd;
	public bool displayBanner;
	public AdPosition intendedAdPosition;
	private int launchAdValue;

	int pauseAdValue=1;
	int gameOverAdValue=2;
	int levelClearAdValue=3;
	int rewardVideoAdValue=4;

	int numberOfAds = 4;

	static InterstitialAd interstitial;
	static BannerView bannerView;



	// Use this for initialization
	void Start () {
		initAds ();
	}
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("Load") == 1) {
			showAds (launchAdValue);
		}
		if (PlayerPrefs.GetInt ("Pause") == 1) {
			showAds (pauseAdValue);
		}
		if (PlayerPrefs.GetInt ("GameOver") == 1) {
			showAds (gameOverAdValue);
		}
		if (PlayerPrefs.GetInt ("LevelClear") == 1) {
			showAds (levelClearAdValue);
		}
		if (PlayerPrefs.GetInt ("RewardVideo") == 1) {
			showAds (rewardVideoAdValue);
		}
	}


	public void RequestBanner(){
		bannerView = new BannerView (PlayerPrefs.GetString ("AdmobBanner"), AdSize.Banner, intendedAdPosition);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}

	public void RequestInterstitial()
	{
		interstitial = new InterstitialAd (PlayerPrefs.GetString ("AdmobInter"));
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}

	public void destroyBanner(){
		bannerView.Destroy();
	}

	/*function 
	 * to initialize Ads request
	 */ 
	void initAds(){
		Debug.Log ("Initializing ADs");
		if (displayBanner) {
			RequestBanner ();
		}
		RequestInterstitial ();
		if (launchAd) {
			Invoke ("displayLaunchAd", 2);
		}
	}

	//reset shared prefs to false
	void resetPrefs(){
		PlayerPrefs.SetInt("Load",0);
		PlayerPrefs.SetInt("Pause",0);
		PlayerPrefs.SetInt("GameOver",0);
		PlayerPrefs.SetInt("LevelClear",0);
		PlayerPrefs.SetInt("RewardVideo",0);

	}

	//This ad has been added for the purpose of demo only
	public bool isRewardVideo(){
		return false;
	}

	bool showChartboost(){
		return false;
	}

	bool showHeyzapInterAd(){
		return false;
	}

	bool showHeyzapVideo(){
		return false;
	}

	bool showAdmob(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
			return true;
		}
		return false;
	}
	bool showUnity(){
		return false;
	}

	void showAds(int adPosition){
		Debug.Log("In show ads");

		string placementKey = null;
		switch (adPosition) 
		{
		case 0:
			placementKey = "onLoad";
			break;
		case 1:
			placementKey = "onPause";
			break;
		case 2:
			placementKey = "onGameOver";
			break;
		case 3:
			placementKey = "onLevelClear";
			break;
		case 4:
			placementKey = "onRewardVideo";
			break;
		default :
			Debug.Log("Invalid value from server");
			break;
		}//end switch(adPosition)


		int whichAd;
		int.TryParse(PlayerPrefs.GetString(placementKey), out whichAd);

		switch (whichAd) {
		case 0: //no ad
			Debug.Log ("No ad here");
			break;
		case 1: //Admob interstitial
			Debug.Log ("Show Admob interstitial");
				if (showAdmob())
				{	
				}
				break;

		case 2: //Heyzap interstitial but now admob
				if (showAdmob())
				{
				}
				break;
		case 3: //Chartboost interstitial but now admob
			Debug.Log ("Show Chartboost interstitial");
				if (showAdmob())
				{
				}
				break;
		case 4: //Heyzap Video but now admob
			Debug.Log ("Show Heyzap video ad");
				if (showAdmob())
				{
				}

				break;
		case 5: //Unity Ads Video but now admob
			Debug.Log ("Show Unity Video AD");
				if (showAdmob())
				{
				}
				break;
		case 6://chartboost rewards but now admob
				if (showAdmob())
				{
				}
				break;
			case 7: //Heyzap Video rewards but now admob
				if (showAdmob())
				{
				}
				break;
		default:
				if (showAdmob())
				{
				}
				break;
		}//end switch(whichAd)
		resetPrefs ();
	}//end showAds

	public void displayLaunchAd(){
		if (launchAd) {
			
			PlayerPrefs.SetInt ("Load", 1);
			Debug.Log("Calling the launch ad");
		}
	}
	void OnGUI(){
	}
}//end AdCallerScript
