/*
 * Plays the game through Program.Take and checks the listings, the saved preferences and the
 * static values left behind. Open loads a scene by index and returns its listing after a second of
 * frames; Menu saves the levels and music values, opens the menu and returns the listing after its
 * last word. Printed captures what a word writes to the console. Time.timeScale,
 * AudioListener.pause and mainMenu's static fields carry over from test to test.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run in one class, each setting the saved values it reads.
public class GameTests {

	static string Open (int scene) {
		Application.LoadLevel (scene);
		Program.Load ();
		return Program.Take ("");
	}

	static string Menu (int levels, int music, params string[] words) {
		PlayerPrefs.SetInt ("levels", levels);
		PlayerPrefs.SetInt ("music", music);
		var shown = Open (0);
		foreach (var word in words) shown = Program.Take (word);
		return shown;
	}

	/// <summary>
	/// Searches every object, active or not, unlike GameObject.Find, so hidden or locked objects
	/// can be checked.
	/// </summary>
	static GameObject Find (string name) => Engine.scene.Find (o => o.name == name);

	static string Printed (string word) {
		var output = new StringWriter ();
		Console.SetOut (output);
		Program.Take (word);
		return output.ToString ();
	}

	[Fact]
	public void StartRestoresSoundAndUnlocksLevelsUpToTheSavedOne () {
		// Starts at 0 so the last check shows the menu sets it back to 1.
		Time.timeScale = 0;
		// A saved music value of 1 means sound off and a paused listener; levels 2 unlocks buttons
		// up to 3.
		Assert.Contains ("sound:off", Menu (2, 1));
		Assert.True (AudioListener.pause);
		Assert.True (Find ("3").GetComponent<Button> ().interactable);
		Assert.False (Find ("4").GetComponent<Button> ().interactable);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void StartShowsTheCarPanelAndTheCameraEasesToTheFirstCar () {
		Menu (0, 0);
		var camera = Find ("Main Camera").transform;
		// Measured before start; one second later the camera must have closed at least half this
		// gap without passing campos2.
		float gap = Find ("campos2").transform.position.x - camera.position.x;
		Assert.EndsWith (") next prev play back", Program.Take ("start"));
		Assert.InRange (Find ("campos2").transform.position.x - camera.position.x, 0, gap / 2);
	}

	[Fact]
	public void CarsUnlockWithLevelsAndBrowsingWraps () {
		// levels 2 shows Unlock Level 3 on the next car with no play button, levels 3 shows play,
		// and prev from the first car wraps to Unlock Level 15.
		Assert.EndsWith ("next prev back \"Unlock Level 3\"", Menu (2, 0, "start", "next"));
		Assert.EndsWith ("next prev play back", Menu (3, 0, "start", "next"));
		Assert.EndsWith ("\"Unlock Level 15\"", Menu (3, 0, "start", "prev"));
	}

	[Fact]
	public void PlayShowsTheLevelsForTheCarShown () {
		Assert.EndsWith ("1 2 3(locked) 4(locked) 5(locked) 6(locked) 7(locked) 8(locked) 9(locked) 10(locked) 11(locked) 12(locked) 13(locked) 14(locked) 15(locked) back", Menu (1, 0, "start", "play"));
		Assert.Equal (1, mainMenu.CurrentCar);
	}

	[Fact]
	public void ALevelLoadsItsScene () {
		Menu (6, 0, "start", "play");
		var loading = Find ("Loading");
		Program.Take ("3");
		Assert.True (loading.activeSelf);
		Assert.Equal (3, mainMenu.CurrentLevel);
		Assert.Equal (1, Application.loadedLevel);
		Menu (6, 0, "start", "play", "7");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void SoundTogglesAndIsSaved () {
		Assert.Contains ("sound:off", Menu (0, 0, "sound"));
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		Assert.True (AudioListener.pause);
		Assert.Contains ("sound:on", Program.Take ("sound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("music"));
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void RateUsOpensTheStore () {
		Menu (0, 0);
		Assert.Contains ("https://play.google.com/store/apps/details?id=", Printed ("rateUs"));
	}

	[Fact]
	public void BackReturnsToThePlayPanelWithAnAd () {
		Menu (0, 0, "start");
		Assert.Contains ("interstitial", Printed ("back"));
		Program.Take ("start");
		Program.Take ("play");
		Assert.Contains ("interstitial", Printed ("back"));
		Assert.EndsWith ("start sound:on rateUs", Program.Take (""));
	}

	[Fact]
	public void FinishPassesTheLevelAndKeepsTheHighestSaved () {
		PlayerPrefs.SetInt ("levels", 4);
		// Set directly, as no menu click happens: saved 4 and level 5 give 5, and level 2 later
		// leaves 5.
		mainMenu.CurrentLevel = 5;
		Open (1);
		Assert.Equal ("complete car(frozen) barrier:own wall:own", Program.Take ("finish"));
		Assert.Equal (5, PlayerPrefs.GetInt ("levels"));
		Program.Take ("barrier");
		Assert.Equal ("complete car(frozen) barrier:own wall:own", Program.Take (""));
		mainMenu.CurrentLevel = 2;
		Open (1);
		Program.Take ("finish");
		Assert.Equal (5, PlayerPrefs.GetInt ("levels"));
	}

	[Fact]
	public void CrashFlashesTheObstacleAndFailsTheLevel () {
		mainMenu.Adsi = 0;
		Open (1);
		Assert.Equal ("car(frozen) barrier:flash wall:own", Program.Take ("barrier"));
		Assert.False (Find ("gate").GetComponent<Animator> ().enabled);
		// Half a second more brings the barrier back to its own material.
		Engine.Step (0.5f);
		Assert.Equal ("own", Find ("barrier").GetComponent<Renderer> ().material.name);
		Assert.StartsWith ("failed", Program.Take (""));
		Assert.Equal (1, mainMenu.Adsi);
		Open (1);
		Program.Take ("wall");
		Assert.StartsWith ("failed car(frozen)", Program.Take (""));
		Assert.Equal (1, mainMenu.Adsi);
	}
}
