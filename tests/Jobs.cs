/*
 * Plays the game through its text command interface and checks the result against the engine's
 * static state: drawings, objects, PlayerPrefs, time scale and audio. The constructor sends
 * console output to a writer and restarts the program, so every test begins at the splash. Play
 * clears that writer before it runs its commands, so each call returns only what those commands
 * printed. ToMenu, ToLevel and Until drive the game into the state a test needs, and SettledBar
 * reads the health bar once it stops changing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game at the splash and plays it with the example's commands.
public class Jobs {

	/// <summary>
	/// Width of the settled health bar with no damage taken. Damage is asserted as a fraction of
	/// it: a crash costing 15 health leaves FullBar * 0.85.
	/// </summary>
	const float FullBar = -310.4f;
	/// <summary>
	/// Captures everything the program prints. The constructor installs it as Console's output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for every test, so this redirect and restart run before each
	/// one.
	/// </summary>
	public Jobs () {
		Console.SetOut(output);
		Program.Start();
	}

	// Runs the commands; returns what they printed.
	string Play (params string[] commands) {
		// Clearing the builder keeps Console writing to the same writer. Without it, each result
		// would also hold the start-up output and the output of earlier calls.
		output.GetStringBuilder().Clear();
		foreach (var command in commands) {
			Program.Command(command);
		}
		return output.ToString();
	}

	static Engine.Drawing Drawn (string name) {
		// Gives null when no drawing has the name; Assert.Null and Until depend on that.
		return Engine.drawn.FirstOrDefault(d => d.name == name);
	}

	static GameObject Find (string name) {
		// First throws when the name is absent, so tests that expect an object to be gone check
		// Engine.objects directly instead.
		return Engine.objects.First(g => g.name == name);
	}

	static T Get<T> (string name) where T : Component {
		return Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Steps one frame at a time until the drawing appears. The 6000-frame cap ends the loop
	/// instead of hanging, and the caller's assertion then fails.
	/// </summary>
	void Until (string drawn) {
		for (int i = 0; i < 6000 && Drawn(drawn) == null; i++) {
			Play("frames 1");
		}
	}

	void ToMenu () {
		// The tap on the splash loads scene 1, and one frame lets the menu start and draw.
		Play("click 640 700", "frames 1");
	}

	// Picks the level in the menu, starts it and skips the intro.
	void ToLevel (int level = 1) {
		ToMenu();
		// Opens the level picker. Each click at 1177 414 steps the level up by one, so level 1
		// needs no clicks and level 3 needs two.
		Play("click 640 342");
		for (int i = 1; i < level; i++) {
			Play("click 1177 414");
		}
		// Starts the level. Space ends the intro at once, and two frames let the game camera take
		// over.
		Play("click 637 362", "key Space", "frames 2");
	}

	void PutOutTheFire () {
		// From z 22 the cannon is held for 1210 frames, which is enough to bring fireHealth to 0.
		Play("place Truck 0 0 22", "mouse 1200 180", "down", "frames 1210", "up");
	}

	// The health bar's width once it has settled, away from the fire.
	float SettledBar () {
		// At z 0, away from the fire, 100 frames let the bar catch up with the health before its
		// width is read.
		Play("place Truck 0 0 0", "frames 100");
		return Drawn("TruckHealth").rect.width;
	}

	[Fact]
	public void SplashAppliesSoundPulsesAndLoadsTheMenuOnTap () {
		// Set before the first frame, so the splash applies it when it starts.
		PlayerPrefs.SetString("Sound", "FALSE");
		Play("frames 1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("tapBG", Engine.drawn[0].name);
		float alpha = Drawn("TAP TO CONTINUE").color.a;
		// Thirty frames of pulsing are enough to change the prompt's alpha.
		Play("frames 30");
		Assert.NotEqual(alpha, Drawn("TAP TO CONTINUE").color.a);
		var printed = Play("mouse 640 700", "down", "frames 1");
		Assert.Contains("sound: Splash plays click once", printed);
		Assert.Contains("load scene 1", printed);
		Assert.NotNull(Drawn("loadingTex"));
	}

	[Fact]
	public void MenuSeedsFirstRunDefaultsAndAppliesSavedSoundAndMusic () {
		ToMenu();
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel1"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("Sound"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("Music"));
		Assert.True(Get<AudioSource>("Menu").isPlaying);
		PlayerPrefs.SetString("Sound", "FALSE");
		PlayerPrefs.SetString("Music", "FALSE");
		// Reloading the menu makes its start-up read the changed prefs again.
		Application.LoadLevel(1);
		Play("frames 2");
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Get<AudioSource>("Menu").isPlaying);
	}

	[Fact]
	public void LevelPickerStepsShowsTheLockStartsAnUnlockedLevelAndGoesBack () {
		ToMenu();
		Play("click 640 342", "click 1177 414", "frames 1");
		Assert.NotNull(Drawn("LEVEL 2"));
		Assert.NotNull(Drawn("lockTex"));
		// 160 675 is the back button. It returns to the main menu, where "play" is drawn.
		Play("click 160 675", "frames 1");
		Assert.NotNull(Drawn("play"));
		// 102 414 steps the level back down.
		Play("click 640 342", "click 102 414", "frames 1");
		Assert.NotNull(Drawn("LEVEL 1"));
		Assert.Null(Drawn("lockTex"));
		var printed = Play("click 637 362");
		Assert.NotNull(Drawn("screenBG3"));
		Assert.Contains("load scene 2", printed);
	}

	[Fact]
	public void SettingsPopupFadesAndItsTogglesTakeEffectAndAreSaved () {
		ToMenu();
		// Opens settings with alpha 0; twenty frames of fade bring it to 1.
		Play("click 288 342");
		Assert.Equal(0, Drawn("musicOn").color.a);
		Play("frames 20");
		Assert.Equal(1, Drawn("musicOn").color.a);
		// 304 162 toggles music and 128 234 toggles sound. Each change is saved at once.
		Play("click 304 162", "click 128 234");
		Assert.Equal("FALSE", PlayerPrefs.GetString("Music"));
		Assert.False(Get<AudioSource>("Menu").isPlaying);
		Assert.Equal("FALSE", PlayerPrefs.GetString("Sound"));
		Assert.Equal(0, AudioListener.volume);
		// A second click on the settings button fades the popup out.
		Play("click 288 342", "frames 20");
		Assert.Null(Drawn("musicOff"));
	}

	[Fact]
	public void MoreGamesOpensTheStorePageAndClosesSettings () {
		ToMenu();
		Play("click 288 342", "frames 20");
		Assert.Contains("open URL https://play.google.com/store/apps/developer?id=ExampleStudio", Play("click 1024 333", "frames 20"));
		Assert.Null(Drawn("musicOn"));
	}

	[Fact]
	public void ExitPromptOpensOnEscapeNoReturnsWithShowAdsAndYesQuits () {
		ToMenu();
		Play("key Escape", "frames 1");
		Assert.NotNull(Drawn("exitBG"));
		// 806 497 is No. It raises ShowAds and returns to the menu on the next frame.
		Play("click 806 497");
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
		Play("frames 1");
		Assert.NotNull(Drawn("play"));
		// 486 497 is Yes.
		Assert.Contains("quit", Play("key Escape", "frames 1", "click 486 497"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void IntroCameraHoldsFliesToTheEndAndHandsOver () {
		ToMenu();
		// With no key pressed, the intro camera holds for 115 frames, is moving by frame 125 and
		// has stopped at its end by frame 365. By frame 485 it is destroyed and control has
		// started.
		Play("click 640 342", "click 637 362", "frames 115");
		var intro = Find("IntroCam").transform;
		Assert.Equal(new Vector3(0, 20, -40), intro.position);
		Play("frames 10");
		Assert.NotEqual(new Vector3(0, 20, -40), intro.position);
		Play("frames 240");
		Assert.Equal(new Vector3(0, 6, -12), intro.position);
		Assert.False(CanControlScript.started);
		Play("frames 120");
		Assert.DoesNotContain(intro.gameObject, Engine.objects);
		Assert.True(Get<Camera>("GameCam").enabled);
		Assert.True(CanControlScript.started);
	}

	[Fact]
	public void IntroEndsAtOnceOnAnyKey () {
		ToLevel();
		Assert.DoesNotContain(Engine.objects, g => g.name == "IntroCam");
		Assert.True(Get<Camera>("GameCam").enabled);
		Assert.NotNull(Drawn("Gameplay"));
	}

	[Fact]
	public void MouseButtonsDriveWithinTheTopSpeedsAndThePitchFollowsTheSpeed () {
		ToLevel();
		var wheel = Get<WheelCollider>("RRCollider");
		// 1200 635 drives forward, 1200 320 reverses and 1200 460 brakes. The rpm command sets the
		// wheel speed, so the torque cut at a top speed can be tested.
		Play("mouse 1200 635", "down", "frames 1");
		Assert.Equal(10, wheel.motorTorque, 3);
		Play("rpm 400", "frames 2");
		Assert.Equal(0, wheel.motorTorque);
		Assert.Equal(3, Get<AudioSource>("Truck").pitch);
		Play("up", "frames 1");
		// Releasing the drive button leaves a brake torque of 10. Holding the brake button gives
		// 100.
		Assert.Equal(10, wheel.brakeTorque);
		Play("rpm 0", "mouse 1200 320", "down", "frames 1");
		Assert.Equal(-10, wheel.motorTorque, 3);
		Play("rpm -200", "frames 1");
		Assert.Equal(0, wheel.motorTorque);
		Play("up", "frames 1", "mouse 1200 460", "down", "frames 1");
		Assert.Equal(100, wheel.brakeTorque);
		Play("up", "rpm 100", "frames 2");
		Assert.Equal(1.9f, Get<AudioSource>("Truck").pitch, 3);
		// At rpm 100 the wheel mesh turns a further 10 degrees in one frame.
		float spun = Find("FRWheel").transform.localEulerAngles.z;
		Play("frames 1");
		Assert.Equal(spun + 10, Find("FRWheel").transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void TouchButtonsDriveAndATapOnPausePausesWithItsAd () {
		ToLevel();
		var wheel = Get<WheelCollider>("FLCollider");
		// After two frames of touch on the forward button, the torque reads 200/60, about 3.33.
		Play("touch 0 Began 1200 635", "frames 2");
		Assert.Equal(200f / 60, wheel.motorTorque, 3);
		Play("touch 0 Ended 1200 635", "frames 1");
		Assert.Equal(0, wheel.motorTorque);
		Assert.Equal(10, wheel.brakeTorque);
		// 1225 55 is the pause button.
		var printed = Play("touch 1 Began 1225 55", "frames 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ad: interstitial", printed);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
	}

	[Fact]
	public void SteeringWheelTurnsWithinItsLimitSteersTheFrontWheelsAndSpringsBack () {
		ToLevel();
		var wheel = Get<WheelCollider>("FLCollider");
		// Dragging from the top of the wheel (185 430) to its right (330 556) turns it about 90
		// degrees. Each front wheel then steers at rotation / 20.
		Play("mouse 185 430", "down", "frames 1", "mouse 330 556", "frames 2");
		float turned = Drawn("steeringWheelTexture").rotation;
		Assert.InRange(turned, 85, 95);
		Assert.Equal(turned / 20, wheel.steerAngle, 3);
		for (int i = 0; i < 2; i++) {
			// Each pass drags once round the wheel, from the bottom to the left to the top to the
			// right. Two more passes push the steering past its limit, and it stays at 25.
			Play("mouse 186 690", "frames 1", "mouse 40 556", "frames 1", "mouse 185 430", "frames 1", "mouse 330 556", "frames 1");
		}
		Play("frames 1");
		Assert.Equal(25, wheel.steerAngle);
		// Ninety frames after release, both the texture and the wheels are back at 0.
		Play("up", "frames 90");
		Assert.Equal(0, wheel.steerAngle);
		Assert.Equal(0, Drawn("steeringWheelTexture").rotation);
		// A touch drag gives the same steering as the mouse drag, on the other front wheel.
		Play("touch 1 Began 185 430", "frames 1", "touch 1 Moved 330 556", "frames 2");
		Assert.Equal(turned / 20, Get<WheelCollider>("FRCollider").steerAngle, 3);
	}

	[Fact]
	public void WaterCannonEmitsAndSoundsWhileHeld () {
		ToLevel();
		var emitter = Get<ParticleEmitter>("WaterCannon");
		Assert.Contains("sound: WaterCannon plays water", Play("mouse 1200 180", "down", "frames 1"));
		Assert.True(emitter.emit);
		Assert.Contains("sound: WaterCannon stops water", Play("up", "frames 1"));
		Assert.False(emitter.emit);
	}

	[Fact]
	public void AlarmTapTogglesTheSirenItsSoundAndItsButtons () {
		ToLevel();
		// 1115 55 is the alarm button.
		Assert.Contains("sound: Siren plays siren", Play("click 1115 55"));
		Assert.True(Find("Siren").activeInHierarchy);
		Assert.False(Find("Alarm").activeInHierarchy);
		Assert.True(Find("AlarmActive").activeInHierarchy);
		Assert.Contains("sound: Siren stops siren", Play("click 1115 55"));
		Assert.False(Find("Siren").activeInHierarchy);
		Assert.True(Find("Alarm").activeInHierarchy);
		// A device that reports the tap as the mouse too: one toggle, not two.
		Play("touch 0 Began 1115 55", "mouse 1115 55", "down", "frames 1", "touch 0 Ended 1115 55", "up", "frames 1");
		// The siren was off, so "on" here means one toggle; two toggles would leave it off.
		Assert.True(Find("Siren").activeInHierarchy);
	}

	[Fact]
	public void FireHeatHurtsTheTruckFlashesTheWarningAndBlastsItAtZero () {
		ToLevel();
		// At z 30 the truck takes heat, the stay3 warning is drawn and the bar loses green.
		Play("place Truck 0 0 30", "frames 100");
		Assert.NotNull(Drawn("stay3"));
		Assert.True(Drawn("TruckHealth").color.g < 1);
		Assert.Equal(FullBar * 0.9f, SettledBar(), 1);
		// Closer still, at z 35, 310 frames take health to zero. The blast adds an upward force of
		// 1000000 and spawns exactly one Blast object.
		var printed = Play("place Truck 0 0 35", "frames 310");
		Assert.Contains("sound: Truck plays blastSFX once", printed);
		Assert.Equal(1000000, Get<Rigidbody>("Truck").force.y);
		Assert.Single(Engine.objects, g => g.name == "Blast");
		// The restart button appears between 270 and 300 frames after the blast.
		Play("frames 270");
		Assert.Null(Drawn("restart"));
		Play("frames 30");
		Assert.NotNull(Drawn("restart"));
	}

	[Fact]
	public void CrashPlaysTheSoundAndCosts15Health () {
		ToLevel();
		Assert.Contains("sound: Truck plays CarCrash once", Play("collide Truck Wall"));
		Assert.Equal(FullBar * 0.85f, SettledBar(), 1);
	}

	[Fact]
	public void TimerStartsOnTheFirstKeyAfterTheIntroCountsDownAndEndsTheGame () {
		ToLevel();
		var timer = Get<Text>("Timer");
		// With no key pressed after the intro, the timer holds at 01:30:00.
		Play("frames 60");
		Assert.Equal("01:30:00", timer.text);
		Play("key Space", "frames 30");
		Assert.StartsWith("01:29:", timer.text);
		// The reward offer comes first. 781 396 declines it, and then 600 frames run the clock
		// out.
		Until("rewardNo");
		Play("click 781 396", "frames 600");
		Assert.Equal("00:00:00", timer.text);
		Assert.NotNull(Drawn("restart"));
	}

	[Fact]
	public void PauseMenuStopsTimeHidesTheButtonsAndResumesRestartsOrGoesToTheMenu () {
		ToLevel();
		// Escape pauses the game. 358 558 resumes, 640 558 restarts (level 1 is scene 2) and 922
		// 558 goes to the menu.
		Play("key Escape", "frames 2");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Find("Buttons").activeInHierarchy);
		Assert.True(FireScript.paused);
		Play("click 358 558");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find("Buttons").activeInHierarchy);
		Assert.False(FireScript.paused);
		Assert.Contains("load scene 2", Play("key Escape", "frames 2", "click 640 558"));
		Assert.Contains("load scene 1", Play("frames 2", "key Escape", "frames 2", "click 922 558"));
	}

	[Fact]
	public void GameOverRaisesItsAdFlagsOnceAndOffersRestartAndMenu () {
		ToLevel();
		Play("place Truck 0 0 35");
		Until("restart");
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
		// GameOver is up for only a few frames, and 60 more frames show no further ad.
		Play("frames 3");
		Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
		Assert.DoesNotContain("In show ads", Play("frames 60"));
		// 486 558 restarts and 806 558 returns to the menu.
		Assert.Contains("load scene 2", Play("click 486 558"));
		Play("frames 2", "place Truck 0 0 35");
		Until("menu");
		Assert.Contains("load scene 1", Play("click 806 558"));
	}

	[Fact]
	public void WaterOnTheFirePutsItOutAndCompletesTheLevel7SecondsLater () {
		ToLevel();
		PutOutTheFire();
		Assert.Equal(0, FireScript.fireHealth);
		// Four hundred frames after the fire is out, the level is not yet complete; completion
		// follows about 7 seconds later.
		Play("frames 400");
		Assert.Null(Drawn("next"));
		Until("next");
		Assert.Equal("TRUE", PlayerPrefs.GetString("UnlockedLevel2"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAds"));
		// 358 558 is Next, which loads level 2's scene.
		Assert.Contains("load scene 3", Play("click 358 558"));
	}

	[Fact]
	public void RewardOfferPausesAt10SecondsLeftAndYesAdds20SecondsOnce () {
		ToLevel();
		var timer = Get<Text>("Timer");
		// Space starts the clock. The offer appears with 9-point-something seconds left and stops
		// time.
		Play("key Space");
		Until("rewardYes");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("00:09", timer.text);
		// 499 353 accepts and raises RewardVideo. Resuming then shows 20 seconds added, from 00:09
		// to 00:29.
		Play("click 499 353");
		Assert.Equal(1, PlayerPrefs.GetInt("RewardVideo"));
		Play("click 358 558");
		Assert.StartsWith("00:29", timer.text);
		// After 1300 more frames, time is running and the timer reads 00:08. The offer did not
		// pause the game a second time.
		Play("frames 1300");
		Assert.Equal(1, Time.timeScale);
		Assert.StartsWith("00:08", timer.text);
	}

	[Fact]
	public void ArrowTurnsTowardItsTarget () {
		ToLevel();
		// With the arrow at z 80, it faces yaw 180 after 300 frames.
		Play("place Arrow 0 4 80", "frames 300");
		Assert.Equal(180, Find("Arrow").transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void UVScrollerTurnsItsObject3Point6DegreesAnAxisEachFrame () {
		ToMenu();
		Play("click 640 342", "click 637 362", "frames 1");
		// One frame adds 3.6 degrees on each axis.
		Assert.Equal("(3.60, 3.60, 3.60)", Find("Scroller").transform.localEulerAngles.ToString());
	}

	[Fact]
	public void AdsSeedPlacementsStoreUnitsShowTheBannerAndLaunchAdAndTurnShowAdsIntoAPauseAd () {
		// Reaching the menu seeds the placement prefs and ad units and shows the banner.
		var printed = Play("click 640 700", "frames 1");
		Assert.Equal("1", PlayerPrefs.GetString("onLoad"));
		Assert.Equal("4", PlayerPrefs.GetString("onRewardVideo"));
		Assert.Equal("inter-unit", PlayerPrefs.GetString("AdmobInter"));
		Assert.Contains("ad: banner banner-unit at Bottom", printed);
		// The launch ad comes between 115 and 125 frames in, and Load is then back at 0.
		Assert.DoesNotContain("Calling the launch ad", Play("frames 115"));
		printed = Play("frames 10");
		Assert.Contains("Calling the launch ad", printed);
		Assert.Contains("ad: interstitial inter-unit", printed);
		Assert.Equal(0, PlayerPrefs.GetInt("Load"));
		// Raising ShowAds is served as an interstitial within two frames, and the flag is cleared.
		PlayerPrefs.SetInt("ShowAds", 1);
		Assert.Contains("ad: interstitial inter-unit", Play("frames 2"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds"));
	}

	[Fact]
	public void LevelNumberStaysWithin1To10AndALockedLevelDoesNotStart () {
		ToMenu();
		Play("click 640 342");
		// Eleven clicks past the top leave the picker at 10, and level 10, still locked, loads
		// nothing.
		for (int i = 0; i < 11; i++) {
			Play("click 1177 414");
		}
		Play("frames 1");
		Assert.NotNull(Drawn("LEVEL 10"));
		Assert.DoesNotContain("load scene", Play("click 637 362", "frames 1"));
		// Eleven clicks down stop at 1.
		for (int i = 0; i < 11; i++) {
			Play("click 102 414");
		}
		Play("frames 1");
		Assert.NotNull(Drawn("LEVEL 1"));
	}

	[Fact]
	public void FinishingTheLastLevelSetsGameCompleteAndOffersNoNext () {
		// The pref is stored before the menu, so the picker lets level 10 start.
		PlayerPrefs.SetString("UnlockedLevel10", "TRUE");
		ToLevel(10);
		// The scene index is the level number plus one.
		Assert.Equal(11, Application.loadedLevel);
		PutOutTheFire();
		Until("restart");
		Assert.Null(Drawn("next"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("GameComplete"));
		// No next level is unlocked past the last one.
		Assert.False(PlayerPrefs.HasKey("UnlockedLevel11"));
	}

	[Fact]
	public void HeatStartsUnder15UnitsAndHardensUnder8 () {
		ToLevel();
		// At z 25 no damage is taken. At z 32 a tenth of the health is lost, and at z 32.1 four
		// tenths.
		Play("place Truck 0 0 25", "frames 100");
		Assert.Null(Drawn("stay3"));
		Assert.Equal(FullBar, SettledBar(), 1);
		Play("place Truck 0 0 32", "frames 100");
		Assert.Equal(FullBar * 0.9f, SettledBar(), 1);
		Play("place Truck 0 0 32.1", "frames 100");
		Assert.Equal(FullBar * 0.6f, SettledBar(), 1);
	}

	[Fact]
	public void TerrainAndRoadCollisionsCostNothing () {
		ToLevel();
		// The output shows no crash sound, and the settled bar is still full.
		Assert.DoesNotContain("CarCrash", Play("collide Truck Terrain", "collide Truck Road"));
		Assert.Equal(FullBar, SettledBar(), 1);
	}

	[Fact]
	public void EachPlacementIsServedByItsSettingAndTheFlagsAreCleared () {
		// A stored setting survives the menu's seeding of first-run values.
		PlayerPrefs.SetString("onPause", "0");
		ToMenu();
		Assert.Equal("0", PlayerPrefs.GetString("onPause"));
		PlayerPrefs.SetInt("Pause", 1);
		var printed = Play("frames 1");
		Assert.Contains("No ad here", printed);
		Assert.DoesNotContain("ad: interstitial", printed);
		// A placement set to serve shows the interstitial, and each served flag is reset to 0.
		PlayerPrefs.SetInt("LevelClear", 1);
		printed = Play("frames 1");
		Assert.Contains("Show Chartboost interstitial", printed);
		Assert.Contains("ad: interstitial inter-unit", printed);
		Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelClear"));
		// A placement whose setting was never stored shows no ad and still clears its flag.
		Engine.prefs.Remove("onGameOver");
		PlayerPrefs.SetInt("GameOver", 1);
		Assert.Contains("No ad here", Play("frames 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
	}
}
