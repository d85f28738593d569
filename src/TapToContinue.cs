/*
 * Shows a splash screen whose "TAP TO CONTINUE" label pulses in opacity until any key or tap loads
 * scene 1, after which a loading bar replaces the label.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour {

	public Texture2D tapBG, loadingTex;
	public GUISkin skin;
	public AudioClip click;
	private float val;
	private bool positive, loading;

	void Start () {

		if (PlayerPrefs.GetString("Sound") == "FALSE") {
			
			AudioListener.volume = 0f;
			
		} else {
			
			AudioListener.volume = 1f;
		}

		loading = false;
		val = 1;
		positive = false;
		// Integer math: 1280 * 30 / 1000 = 38.
		skin.label.fontSize = Screen.width * 30/1000;
	}
	
	void Update () {
	
		// The loading flag makes the load request happen only once.
		if (Input.anyKeyDown && loading == false) {

			audio.PlayOneShot(click);
			Application.LoadLevel(1);
			loading = true;
		}

		// val swings toward the overshoot targets 1.2 and -0.2 at 2% per frame and reverses once
		// it crosses 1 or 0, so the label keeps fading out and back in.
		if (positive) {

			val = Mathf.Lerp(val, 1.2f, 0.02f);

			if (val >= 1) {

				positive = false;
			}
			
		} else {
			
			val = Mathf.Lerp(val, -0.2f, 0.02f);

			if (val <= 0) {

				positive = true;
			}
		}

	}

	void OnGUI () {

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tapBG);

		if (loading) {

			GUI.DrawTexture(new Rect(0, Screen.height * 0.8f, Screen.width, Screen.height * 0.05f), loadingTex);

		} else {

			GUI.color = new Color (1,1,1,val);

			GUI.Label(new Rect(Screen.width* 0.3f, Screen.height * 0.75f, Screen.width* 0.6f, Screen.height * 0.3f), "TAP TO CONTINUE", skin.label);

		}
	}
}
