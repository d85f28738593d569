/*
 * Runs the game's main menu with Unity's immediate-mode GUI. The play, exit and loading flags
 * switch it between a title screen, a level picker, an exit confirmation and a loading screen.
 * Start seeds default preferences, stored as "TRUE"/"FALSE" strings, and applies them to the
 * global listener volume and to this object's audio source. Update animates val, which OnGUI uses
 * as both the opacity and the scale of the settings pop-out buttons. OnGUI draws whichever screen
 * the flags select on each pass, and a chosen unlocked level is loaded by scene build index.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public GUISkin mainMenuSkin;
	public Texture2D screenBG, screenBG2, screenBG3,exitBG;
	public Texture2D lockTex, loadingTex;
	public AudioClip appearWave, backWave, click,back, menuAppear, changeChoice;
	private Rect settingsRect, missionRect;
	private Vector2 settingsRectCenter;
	/// <summary>
	/// play, exit and loading pick the screen; settings marks the pop-out as shown, while positive
	/// and negative say whether val is growing toward 1 or shrinking toward 0.
	/// </summary>
	private bool play, settings, positive, negative, exit, loading;
	/// <summary>
	/// Progress of the settings pop-out: 0 is hidden and collapsed, 1 is fully open.
	/// </summary>
	private float val;
	private int levelNum;

	void Start () {
		
		PlayerPrefs.SetInt("ShowAds",1);
		
		val = 2;
		positive = false;
		negative = false;
		play = false;
		settings = false;
		exit = false;
		loading = false;
		levelNum = 1;
		
		// Integer arithmetic scales the label font with screen width, e.g. 1280 * 50 / 1000 = 64.
		mainMenuSkin.label.fontSize = Screen.width * 50/1000;
		
		missionRect = new Rect(Screen.width * 0.339f, Screen.height* 0.3125f, Screen.width * 0.3175f, Screen.height * 0.3825f);

		settingsRect = new Rect(Screen.width* 0.15f, Screen.height * 0.35f, Screen.width* 0.15f, Screen.height * 0.25f);
		// The pop-out buttons are laid out relative to this center point.
		settingsRectCenter = new Vector2((settingsRect.xMin + settingsRect.xMax)/2, (settingsRect.yMin + settingsRect.yMax)/2);
		
		// An empty string means the key was never saved, so level 1 starts unlocked and both audio
		// options default to on.
		if (PlayerPrefs.GetString("UnlockedLevel1") == string.Empty) {
			PlayerPrefs.SetString("UnlockedLevel1", "TRUE");
		}

		if (PlayerPrefs.GetString("Sound") == string.Empty) {
			PlayerPrefs.SetString("Sound", "TRUE");
		}

		if (PlayerPrefs.GetString("Music") == string.Empty) {
			PlayerPrefs.SetString("Music", "TRUE");
		}

		// Sound mutes everything through the global listener, while Music only stops this object's
		// own audio source.
		if (PlayerPrefs.GetString("Sound") == "FALSE") {
		
			AudioListener.volume = 0f;

		} else {

			AudioListener.volume = 1f;
		}

		if (PlayerPrefs.GetString("Music") == "FALSE") {
		
			audio.Stop();

		} else {

			audio.Play();
		}
	}

	void Awake () {

	}

	void Update () {

		// Lerping 10% per frame toward 1.2 rather than 1 lets val actually cross 1 in a finite
		// number of frames, e.g. 0, 0.12, 0.228; it is then clamped to 1 below.
		if (positive) {
		
			val = Mathf.Lerp(val, 1.2f, 0.1f);
		
		}

		// Likewise, the target -0.2 lets val fall past 0, where the pop-out is closed by clearing
		// settings.
		if (negative) {
		
			val = Mathf.Lerp(val, -0.2f, 0.1f);
		}

		if (negative && val <= 0) {
		
			val = 0;
			negative = false;
			settings = false;

		}

		if (positive && val >= 1) {

			positive = false;
			val = 1;
		}

	}
	
	void OnGUI () {
	
		// The title screen shows only when no other screen flag is set. Its buttons are chained
		// with else-if, so at most one reacts per pass.
		if (play == false && exit == false && loading == false) {

			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screenBG);

			if (GUI.Button (new Rect(Screen.width* 0.375f, Screen.height * 0.275f, Screen.width* 0.25f, Screen.height * 0.4f), string.Empty, mainMenuSkin.customStyles[0])) {
				
				audio.PlayOneShot(click);
				play = true;
				settings = false;
				negative = false;
				positive = false;
			
			} else if(GUI.Button(settingsRect, string.Empty, mainMenuSkin.customStyles[1])) {

				// The same button toggles: a closed pop-out restarts opening from val 0, and an
				// open one starts closing; settings stays true until Update sees val reach 0.
				if (settings == false) {

					audio.PlayOneShot(appearWave);
					val = 0;
					positive = true;
					negative = false;
					
				} else {
				
					positive = false;
					audio.PlayOneShot(backWave);
					negative = true;
				}

				settings = true;
			
			} else if(GUI.Button(new Rect(Screen.width* 0.7f, Screen.height * 0.375f, Screen.width* 0.2f, Screen.height * 0.175f), string.Empty, mainMenuSkin.customStyles[2])) {
				
				audio.PlayOneShot(click);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
				
				// Leaving through the external link also folds the pop-out away if it is open.
				if (settings == true) {
					
					positive = false;
					negative = true;
					audio.PlayOneShot(backWave);
					
				}
				
			}	else if (Input.GetKey(KeyCode.Escape)) {
				
				// Escape on the title screen switches to the exit confirmation and drops the
				// pop-out.
				audio.PlayOneShot(menuAppear);
				exit = true;
				settings = false;
				negative = false;
				positive = false;
				
			}
			
		} else if (play == true) {
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screenBG2);

			GUI.Label (new Rect(Screen.width * 0.4f, Screen.height * 0.45f, Screen.width * 0.5f, Screen.height * 0.3f),"LEVEL " + levelNum, mainMenuSkin.label);
		
			if (GUI.Button(new Rect(Screen.width* 0.025f, Screen.height * 0.9f, Screen.width* 0.2f, Screen.height * 0.075f), string.Empty, mainMenuSkin.customStyles[3])) {
				
				audio.PlayOneShot(back);
				play = false;
				
			}

			// The arrow buttons step levelNum and clamp it to the range 1 to 10.
			if (GUI.Button(new Rect(Screen.width* 0.005f, Screen.height * 0.4f, Screen.width* 0.15f, Screen.height * 0.35f), string.Empty, mainMenuSkin.customStyles[9])) {
				
				audio.PlayOneShot(changeChoice);
				levelNum--;

				if (levelNum < 1) {
				
					levelNum = 1;
				}
			}
			
			if (GUI.Button(new Rect(Screen.width* 0.845f, Screen.height * 0.4f, Screen.width* 0.15f, Screen.height * 0.35f), string.Empty, mainMenuSkin.customStyles[8])) {
				
				audio.PlayOneShot(changeChoice);
				levelNum++;
				
				if (levelNum > 10) {
					
					levelNum = 10;
				}
			}

			// Each level has its own "UnlockedLevelN" key; only "TRUE" shows the start button, and
			// anything else shows the lock texture.
			if (PlayerPrefs.GetString("UnlockedLevel" + levelNum.ToString()) == "TRUE") {
				
				if (GUI.Button(missionRect, string.Empty, mainMenuSkin.customStyles[10])) {
					
					audio.PlayOneShot(click);
					play = false;
					loading = true;
					// Levels sit one build index after their number, so level 1 loads scene 2.
					Application.LoadLevel(levelNum+1);
					
				}
			} else {
				
				GUI.DrawTexture(missionRect, lockTex);
				
			}
			
		}
		
		if (settings == true) {
			
			// val doubles as alpha, so the pop-out fades in as it grows.
			GUI.color = new Color (1,1,1,val);
			
			if (PlayerPrefs.GetString("Music") == "TRUE") {
				
				// At val 0 this button has zero size at the panel center; at val 1 it is 9% by 14%
				// of the screen and raised by a quarter of the screen height. Its style shows the
				// current Music state, and clicking flips it.
				if(GUI.Button(new Rect(settingsRectCenter.x - Screen.width* 0.045f + Screen.width* 0.0125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.25f * val, Screen.width* 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[4])) {
					
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Music", "FALSE");
					audio.Stop();
					
				}
			} else {
				
				if(GUI.Button(new Rect(settingsRectCenter.x - Screen.width* 0.045f + Screen.width* 0.0125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.25f * val, Screen.width* 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[5])) {
					
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Music", "TRUE");
					audio.Play();

				}
			}

			if (PlayerPrefs.GetString("Sound") == "TRUE") {
			
				// The Sound button grows the same way but slides left by 12.5% of the width and up
				// by 15% of the height.
				if (GUI.Button(new Rect(settingsRectCenter.x - Screen.width* 0.045f - Screen.width* 0.125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.15f * val, Screen.width* 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[6])) {
					
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Sound", "FALSE");
					AudioListener.volume = 0f;
					
				}

			} else {
			
				if (GUI.Button(new Rect(settingsRectCenter.x - Screen.width* 0.045f - Screen.width* 0.125f * val, settingsRectCenter.y - Screen.height * 0.07f - Screen.height * 0.15f * val, Screen.width* 0.09f * val, Screen.height * 0.14f * val), string.Empty, mainMenuSkin.customStyles[7])) {
					
					audio.PlayOneShot(click);
					PlayerPrefs.SetString("Sound", "TRUE");
					AudioListener.volume = 1f;
					
				}
			}
		}

		if (exit == true) {

			// The exit confirmation overlays exitBG on the title background; the left button quits
			// and the right one returns to the title screen.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screenBG);

			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), exitBG);

			if(GUI.Button(new Rect(Screen.width* 0.28f, Screen.height * 0.65f, Screen.width* 0.2f, Screen.height * 0.08f), string.Empty, mainMenuSkin.customStyles[20])) {
					
					audio.PlayOneShot(click);
					Application.Quit();
					
			}

			if (GUI.Button(new Rect(Screen.width* 0.53f, Screen.height * 0.65f, Screen.width* 0.2f, Screen.height * 0.08f), string.Empty, mainMenuSkin.customStyles[21])) {
				
				audio.PlayOneShot(back);
				exit = false;

				PlayerPrefs.SetInt("ShowAds",1);
			}
		}
		
		if (loading == true) {

			// Shown once a level load is requested.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screenBG3);

			GUI.DrawTexture(new Rect(0, Screen.height * 0.8f, Screen.width, Screen.height * 0.05f), loadingTex);
		}

	}
}
