/*
 * Runs the game without a screen under xUnit and checks its scenes through the same command lines
 * a player types. xUnit makes a new instance for each test, and the constructor sends Console into
 * a buffer and boots a fresh run. Every test therefore starts on the splash with empty prefs and
 * can count printed lines such as scene loads and ad calls. Helpers wrap common steps: Click sends
 * menu words, Level goes from the splash through the menu choices into a level, and Get and Of
 * look up objects anywhere, hidden ones included. Parallel runs are off because the game, Host and
 * Console all keep static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test boots a new run as play/ does and drives it with play/'s commands.
/// </summary>
public class GameTests {

	/// <summary>
	/// Collects everything the run prints; Count searches it.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// Output is redirected before Boot, so the first "scene 0 loaded" line is captured too.
	/// </summary>
	public GameTests () {
		Console.SetOut (output);
		Game.Boot ();
	}

	/// <summary>
	/// Each line is one Game.Do call, so each adds at least one frame.
	/// </summary>
	static void Run (params string[] lines) {
		foreach (string line in lines) {
			Game.Do (line);
		}
	}

	/// <summary>
	/// Each word is one click on the menu's MenuSelection, so each costs one frame.
	/// </summary>
	static void Click (params string[] words) => Run (words.Select (word => "click Menu MenuSelection " + word).ToArray ());

	/// <summary>
	/// Three seconds reaches the menu, three clicks choose the car and level, and 3.1 seconds
	/// covers the loading before scene 2 is running.
	/// </summary>
	static void Level (int level, int car = 1) {
		Run ("wait 3");
		Click ("play", "next" + car, "level" + level);
		Run ("wait 3.1");
	}

	/// <summary>
	/// Unlike Game's Find, this walks every object from the roots, inactive ones included, and
	/// throws when no object has the name.
	/// </summary>
	static GameObject Get (string name) => Host.roots.SelectMany (All).First (go => go.name == name);

	/// <summary>
	/// Lists an object first, then all its descendants, depth first.
	/// </summary>
	static GameObject[] All (GameObject go) => Enumerable.Range (0, go.transform.childCount).SelectMany (i => All (go.transform.GetChild (i).gameObject)).Prepend (go).ToArray ();

	/// <summary>
	/// True only if the object and all its ancestors are active.
	/// </summary>
	static bool Shown (string name) => Get (name).activeInHierarchy;

	/// <summary>
	/// Returns the first component of type T on the named object, or null if it has none.
	/// </summary>
	static T Of<T> (string name) where T : class => Get (name).GetComponent<T> ();

	/// <summary>
	/// The text is escaped, so it is counted literally across all output so far.
	/// </summary>
	int Count (string text) => Regex.Matches (output.ToString (), Regex.Escape (text)).Count;

	[Fact]
	public void SplashFillsThenOpensTheMenu () {
		Run ("wait 1");
		// The test expects the bar to grow 0.0062 a frame: 60 frames give 0.372, shown as 37%,
		// while the spinner turns 2 degrees a frame to 120.
		Assert.Equal (60 * 0.0062f, Of<Image> ("LoadBar").fillAmount, 3);
		Assert.Equal ("37%", Of<Text> ("Percent").text);
		Assert.Equal (120, Get ("Spinner").transform.rotation.eulerAngles.z, 1);
		// After 156 frames the splash is still up, and by frame 168 the menu has loaded.
		Run ("wait 1.6");
		Assert.Equal (0, Application.loadedLevel);
		Run ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void MenuStartsOnTheMainPanelAndHoldsTheGameplay () {
		Run ("wait 8");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Shown ("MainPanel") && Shown ("SoundOn") && !Shown ("SoundOff") && !Shown ("LevelPanel"));
		Assert.Equal (1, MainMenu.soundNo);
		// Opening the menu is expected to show the big ad and then both corner banners, in that
		// order.
		Assert.Contains ("ads ShowAdmob\nads ShowBottomLeftBanner\nads ShowTopLeftBanner\n", output.ToString ());
	}

	[Fact]
	public void SoundChoiceHoldsInGameplayAndBackInTheMenu () {
		Run ("wait 3");
		Click ("soundon");
		// Each sound button hides itself and shows the other, while the volume and soundNo follow
		// the choice.
		Assert.True (AudioListener.volume == 0 && MainMenu.soundNo == 0 && !Shown ("SoundOn") && Shown ("SoundOff"));
		Click ("soundoff");
		Assert.True (AudioListener.volume == 1 && MainMenu.soundNo == 1 && Shown ("SoundOn") && !Shown ("SoundOff"));
		Click ("soundon", "play", "next1", "level1");
		Run ("wait 3.1");
		Assert.Equal (0, AudioListener.volume);
		// The muted choice must survive a trip into gameplay and back to the menu.
		Run ("click GamePlay Menu", "wait 3");
		Assert.True (Shown ("SoundOff") && !Shown ("SoundOn") && MainMenu.soundNo == 0);
	}

	[Fact]
	public void EscapeAsksToQuitAndYesQuits () {
		Run ("wait 3", "key Escape");
		Assert.True (Shown ("QuitPanel"));
		// Escape on the main panel plays the menu sound once.
		Assert.Equal (1, Of<AudioSource> ("Menu").plays);
		Click ("no");
		Assert.False (Shown ("QuitPanel"));
		Run ("key Escape");
		Click ("yes");
		// Counting "\nquit\n" matches only a whole printed line.
		Assert.Equal (1, Count ("\nquit\n"));
	}

	[Fact]
	public void EscapeDoesNothingAwayFromTheMainPanel () {
		Run ("wait 3");
		Click ("play");
		Run ("key Escape");
		Assert.False (Shown ("QuitPanel"));
		// Escape away from the main panel opens nothing; the one play comes from the play click.
		Assert.Equal (1, Of<AudioSource> ("Menu").plays);
	}

	[Fact]
	public void RateUsOpensTheStorePage () {
		Run ("wait 3");
		Click ("rateus");
		Assert.Equal (1, Count ("open url https://play.google.com/store/apps/details?id=com.example.cargotruck\n"));
	}

	[Fact]
	public void ControlChoiceStartsTheCarInThatMode () {
		Run ("wait 3");
		Click ("setting");
		Assert.True (Shown ("ModePanel"));
		Click ("tilt");
		Assert.False (Shown ("ModePanel"));
		Click ("play", "next1", "level1");
		Run ("wait 3.1");
		RCCCarControllerV2 car = Of<RCCCarControllerV2> ("Player");
		Assert.True (car.useAccelerometerForSteer && !car.steeringWheelControl);
		Assert.True (Shown ("TouchBtn") && !Shown ("SteerBtn") && !Shown ("TiltBtn"));
	}

	[Fact]
	public void ModeChoiceLeadsToTheCarsOrToFreePlay () {
		Run ("wait 3");
		Click ("setting", "backfrommode");
		Assert.True (Shown ("MainPanel") && !Shown ("ModePanel"));
		Click ("setting", "challenging");
		Assert.Equal (MainMenu.mode.challenging, MainMenu.myMode);
		Assert.True (Shown ("CarPanel") && !Shown ("ModePanel"));
		Click ("next3", "level4");
		// "Next" takes gameplay back to the menu's level panel, where "free" starts a level again.
		Run ("wait 3.1", "click GamePlay Next", "wait 0.1");
		Click ("free");
		Run ("wait 3.1");
		Assert.Equal (MainMenu.mode.free, MainMenu.myMode);
		// Free play is expected to reopen level 4 with the first body, though car 3 was chosen
		// before.
		Assert.True (Shown ("Level4") && Shown ("Body1"));
	}

	[Fact]
	public void CarChoiceMovesTheCameraAndPicksTheCar () {
		Run ("wait 3");
		Click ("play");
		Assert.True (Shown ("CarPanel") && !Shown ("MainPanel"));
		Assert.Contains ("ads RemoveBottomLeftBanner\nads RemoveTopLeftBanner\n", output.ToString ());
		Click ("right1");
		Run ("wait 1");
		// The camera moves 4% of the remaining way each frame: after 61 frames, the click's plus
		// 60, x is 10 × (1 − 0.96^61), about 9.17.
		Assert.Equal (10 * (1 - Math.Pow (0.96, 61)), Get ("MenuCamera").transform.position.x, 2);
		Assert.True (Shown ("Right2") && Shown ("Left1") && Shown ("Next2") && !Shown ("Right1") && !Shown ("Next1"));
		Click ("right2");
		Run ("wait 3");
		// After three more seconds the camera has reached P3 at x 20, to the nearest whole unit.
		Assert.Equal (20, Get ("MenuCamera").transform.position.x, 0);
		Assert.True (Shown ("Left2") && Shown ("Next3") && !Shown ("Right2") && !Shown ("Left1") && !Shown ("Next2"));
		Click ("left1");
		Run ("wait 3");
		Assert.Equal (0, Get ("MenuCamera").transform.position.x, 0);
		Assert.True (Shown ("Right1") && Shown ("Next1") && !Shown ("Left2") && !Shown ("Next3"));
		Click ("next2");
		Assert.True (MainMenu.carNumber == 2 && Shown ("LevelPanel") && !Shown ("CarPanel"));
		Click ("backfromlevel");
		Assert.True (Shown ("CarPanel") && !Shown ("LevelPanel"));
		// The start-up ad shows once over the car and level panels, counted from the start of the
		// test.
		Assert.Equal (1, Count ("ads ShowStartApp"));
		Click ("backfromcar");
		Assert.True (Shown ("MainPanel") && !Shown ("CarPanel"));
	}

	[Fact]
	public void LevelChoiceShowsLoadingThenStartsTheLevel () {
		Run ("wait 3");
		Click ("play", "next1", "level3");
		Run ("wait 1");
		Assert.Equal (3, MainMenu.levelNo);
		Assert.True (Shown ("LoadingPanel") && !Shown ("LevelPanel"));
		// The loading bar is expected to grow 0.0077 a frame: 61 frames give about 0.47, shown as
		// 47%.
		Assert.Equal (61 * 0.0077f, Of<Image> ("LoadBar").fillAmount, 3);
		Assert.Equal ("47%", Of<Text> ("Percent").text);
		// At 2.9 seconds after the click the menu is still loaded; by 3.1 seconds the level has
		// loaded.
		Run ("wait 1.9");
		Assert.Equal (1, Application.loadedLevel);
		Run ("wait 0.2");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void MenuWordsIgnoreSpacesAndCase () {
		Run ("wait 3");
		Click ("play", "next1", "bogus");
		// The three clicks play the sound three times, the unknown word included, and leave
		// levelNo at 0.
		Assert.True (MainMenu.levelNo == 0 && Shown ("LevelPanel") && Of<AudioSource> ("Menu").plays == 3);
		Click (" Level3 ");
		Assert.True (MainMenu.levelNo == 3 && Shown ("LoadingPanel"));
	}

	[Fact]
	public void CompletingALevelUnlocksTheLevelsUpToTheNext () {
		Level (3);
		Run ("stay Player Finish1", "stay Player Finish2", "wait 3");
		// Finishing level 3 stores 4, the next level's number.
		Assert.Equal (4, PlayerPrefs.GetInt ("levels"));
		Run ("click GamePlay Next", "wait 0.1");
		// Levels 2 to 4 are open and level 5 stays locked.
		Assert.True (Of<Button> ("Level2").interactable && Of<Button> ("Level4").interactable && !Of<Button> ("Level5").interactable);
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsLaterOnesUnlocked () {
		// Set after the constructor's Boot, so the value survives into the run.
		PlayerPrefs.SetInt ("levels", 6);
		Level (2);
		Run ("stay Player Finish1", "stay Player Finish2", "wait 3");
		Assert.True (Shown ("LevelCompletePanel"));
		Assert.Equal (6, PlayerPrefs.GetInt ("levels"));
	}

	[Fact]
	public void LevelStartsWithItsPlaceCarTimeAndScenery () {
		Level (2, 2);
		Assert.True (Shown ("Environment") && Shown ("Level2") && Shown ("Gate2") && !Shown ("Level1") && !Shown ("Level3"));
		// Level 2 with car 2 uses Spawn2 for the car and for Cam1, and shows Body2.
		Assert.Equal (Get ("Spawn2").transform.position, Get ("Player").transform.position);
		Assert.Equal (Get ("Spawn2").transform.rotation, Get ("Player").transform.rotation);
		Assert.Equal (Get ("Spawn2").transform.position, Get ("Cam1").transform.position);
		Assert.True (Shown ("Body2") && !Shown ("Body1") && !Shown ("Body3"));
		Assert.Equal ("174", Of<Text> ("LevelTime").text);
		// Level 2's terrain is expected to use the two SnowTex textures.
		Assert.Equal (new [] { "SnowTex_1", "SnowTex_2" }, Of<Terrain> ("Terrain").terrainData.splatPrototypes.Select (layer => layer.texture.name));
		Assert.True (Of<Renderer> ("Road2").material.mainTexture.name == "IceRoad" && Of<Renderer> ("Road2").material.color.Equals (Color.gray));
		Assert.Equal ("IceTree", Of<Renderer> ("Trees").material.mainTexture.name);
		Assert.True (Shown ("CoinsCounter") && !Shown ("CheckpointCounter"));
		// Loading a level removes the centre banner, then shows the big ad and the top banner.
		Assert.Contains ("scene 2 loaded\nads RemoveCenterBanner\nads ShowAdmob\nads ShowTopLeftBanner\n", output.ToString ());
	}

	[Theory]
	[InlineData (1, "140", "SnowTex4", "GrassyTree")]
	[InlineData (3, "153", "SnowTex3", "DesertTree")]
	[InlineData (9, "152", "SnowTex2", "GrassyTree")]
	[InlineData (10, "110", "SnowTex5", "DesertTree")]
	public void EachLevelHasItsTimeTerrainAndTrees (int level, string time, string terrain, string tree) {
		Level (level);
		Assert.Equal (time, Of<Text> ("LevelTime").text);
		SplatPrototype[] layers = Of<Terrain> ("Terrain").terrainData.splatPrototypes;
		Assert.Equal (terrain + "_1", layers [0].texture.name);
		Assert.Equal (new Vector2 (5, 5), layers [1].tileSize);
		// Only level 1 sets the second layer's smoothness to 1; the other levels shown here set 0.
		Assert.Equal (level == 1 ? 1 : 0, layers [1].smoothness);
		Assert.Equal (tree, Of<Renderer> ("Trees").material.mainTexture.name);
		Assert.True (Of<Renderer> ("Road1").material.mainTexture.name == "DesertRoad" && Of<Renderer> ("Road1").material.color.Equals (Color.white));
		// Of the four levels shown here, only level 3 shows the checkpoint counter.
		Assert.Equal (level == 3, Shown ("CheckpointCounter"));
	}

	[Fact]
	public void TimeRunsOutIntoTheFailPanel () {
		Level (6);
		Run ("enter Player TimerPickup");
		// The timer pickup sets the clock to 115 and hides itself.
		Assert.Equal ("115", Of<Text> ("LevelTime").text);
		Assert.False (Shown ("TimerPickup"));
		// After 114 seconds time is not yet out; within three more it fails the level and freezes
		// time.
		Run ("wait 114");
		Assert.False (Shown ("LevelFailPanel"));
		Run ("wait 3");
		Assert.Equal ("Time has been over.", Of<Text> ("FailReason").text);
		Assert.True (Shown ("LevelFailPanel") && Time.timeScale == 0);
	}

	[Fact]
	public void TimeRunsOutOnlyOnce () {
		Level (6);
		// Resuming after the timeout must not set off a second failure, so one fail ad is shown
		// and time keeps running.
		Run ("wait 113", "click GamePlay Resume", "wait 1.5");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, Count ("ads ShowAdOnLevelFail"));
	}

	[Fact]
	public void PickUpsCountAndHide () {
		Level (2);
		Run ("enter Player Coin1");
		Assert.False (Shown ("Coin1"));
		// Each coin adds 10 and hides; the checkpoint counts one and hides; each pickup plays the
		// car's sound once.
		Assert.Equal ("10", Of<Text> ("CoinsCounter").text);
		Run ("enter Player Coin2", "enter Player Checkpoint1");
		Assert.Equal ("20", Of<Text> ("CoinsCounter").text);
		Assert.Equal ("1", Of<Text> ("CheckpointCounter").text);
		Assert.False (Shown ("Checkpoint1"));
		Assert.Equal (3, Of<AudioSource> ("Player").plays);
	}

	[Fact]
	public void GateTriggerOpensTheLevelsGate () {
		Level (5);
		Run ("enter Player GateTrigger");
		Assert.False (Shown ("GateTrigger"));
		// Only the current level's gate animator is turned on.
		Assert.True (Of<Animator> ("Gate5").enabled && !Of<Animator> ("Gate4").enabled);
	}

	[Theory]
	[InlineData ("enter Player Ground", "you didn't follow road, and fell down.")]
	[InlineData ("enter Player Water", "you fell down in water.")]
	[InlineData ("enter Player Mine", "you hitted a mine.")]
	[InlineData ("hit Player Stone", "you hitted the Stone.")]
	[InlineData ("hit Cargo Terrain", "your luggage has been felled down.")]
	public void FailuresStopTheLevel (string command, string reason) {
		Level (1);
		Run (command);
		// Only the mine shows fire and leaves time running at first; every failure ends with the
		// panel, frozen time and one ad.
		Assert.Equal (command.EndsWith ("Mine"), Shown ("Fire"));
		Assert.Equal (command.EndsWith ("Mine"), Time.timeScale == 1);
		Run ("wait 2");
		Assert.Equal (reason, Of<Text> ("FailReason").text);
		Assert.True (Shown ("LevelFailPanel") && Time.timeScale == 0);
		Assert.Equal (1, Count ("ads ShowAdOnLevelFail"));
	}

	[Fact]
	public void FinishingFillsTheBarThenCompletes () {
		Level (1);
		Run ("stay Player Finish1", "stay Player Finish2 10");
		// Ten stay steps on the second line leave the bar at 0.02, short of done; the panel comes
		// only after the later wait.
		Assert.Equal (0.02f, Of<Image> ("CompleteBar").fillAmount, 4);
		Assert.False (Shown ("LevelCompletePanel"));
		Run ("wait 3");
		Assert.True (Shown ("LevelCompletePanel") && Time.timeScale == 0);
		Assert.Equal (1, Count ("ads ShowAdOnLevelCompleteOrPause"));
	}

	[Fact]
	public void FinishNeedsTheFirstLineFirst () {
		Level (1);
		// Without the first finish line, the second never fills the bar or ends the level.
		Run ("stay Player Finish2 10", "wait 3.5");
		Assert.Equal (0, Of<Image> ("CompleteBar").fillAmount);
		Assert.True (!Shown ("LevelCompletePanel") && Time.timeScale == 1);
	}

	[Fact]
	public void PauseResumeRestartAndCloseWritingPanel () {
		Level (4);
		Run ("click GamePlay Pause");
		Assert.True (Time.timeScale == 0 && Shown ("PausePanel") && AudioListener.pause && !Shown ("WritingPanel"));
		Assert.Equal (1, Count ("ads ShowAdOnLevelCompleteOrPause"));
		Run ("click GamePlay Resume");
		Assert.True (Time.timeScale == 1 && !Shown ("PausePanel") && !AudioListener.pause);
		Run ("click GamePlay Pause", "click GamePlay Restart", "wait 0.1");
		// Restart reloads scene 2, so its load line appears twice, with time and audio back on and
		// the writing panel shown again.
		Assert.Equal (2, Count ("scene 2 loaded"));
		Assert.True (Shown ("Level4") && Time.timeScale == 1 && !AudioListener.pause && Shown ("WritingPanel"));
		Run ("click GamePlay CloseWritingPanel");
		Assert.False (Shown ("WritingPanel"));
	}

	[Fact]
	public void MenuGoesThroughTheSplashAndNextOpensTheLevelPanel () {
		Level (1);
		Run ("click GamePlay Menu", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		// "Menu" goes through the splash, scene 0, before the menu loads.
		Run ("wait 2.7");
		Assert.True (Application.loadedLevel == 1 && Shown ("MainPanel"));
		Click ("play", "next1", "level1");
		Run ("wait 3.1");
		int admobs = Count ("ads ShowAdmob");
		Run ("click GamePlay Next", "wait 0.1");
		Assert.True (Application.loadedLevel == 1 && Shown ("LevelPanel") && !Shown ("MainPanel"));
		// Returning to the menu with "Next" must not show the big ad again.
		Assert.Equal (admobs, Count ("ads ShowAdmob"));
	}

	[Fact]
	public void ControlButtonsSwitchTheSteering () {
		Level (1);
		RCCCarControllerV2 car = Of<RCCCarControllerV2> ("Player");
		Run ("click Player steer");
		Assert.True (car.steeringWheelControl && !car.useAccelerometerForSteer && Shown ("TiltBtn") && !Shown ("SteerBtn") && !Shown ("TouchBtn"));
		Run ("click Player Tilt");
		Assert.True (!car.steeringWheelControl && car.useAccelerometerForSteer && Shown ("TouchBtn") && !Shown ("TiltBtn"));
		Run ("click Player touch");
		Assert.True (!car.steeringWheelControl && !car.useAccelerometerForSteer && Shown ("SteerBtn") && !Shown ("TouchBtn"));
	}

	[Fact]
	public void LanesMoveThroughTheCentre () {
		Level (1);
		Transform player = Get ("Player").transform;
		float z = player.position.z;
		Run ("click Lanes LeftBtn", "click Lanes LeftBtn");
		// Three lanes lie 3 apart around the start, and a press toward an edge you are already at
		// changes nothing: two lefts give z+3, one right returns to z.
		Assert.Equal (z + 3, player.position.z);
		Run ("click Lanes RightBtn");
		Assert.Equal (z, player.position.z);
		Run ("click Lanes RightBtn", "click Lanes RightBtn");
		Assert.Equal (z - 3, player.position.z);
	}

	[Fact]
	public void LanePresetBeforeAnyPressHoldsStill () {
		Level (1);
		// Sets the flag straight on the component, before any press has run.
		Of<ChangeLane> ("Lanes").left = true;
		float z = Get ("Player").transform.position.z;
		Run ("wait 1", "click Lanes RightBtn");
		// Host prints an exception's type name, so a count of 0 shows that none was thrown.
		Assert.Equal (0, Count ("NullReferenceException"));
		Assert.Equal (z - 3, Get ("Player").transform.position.z);
	}

	[Fact]
	public void CamerasTakeTurns () {
		Level (1);
		Run ("click Cameras ChangeCam");
		Assert.True (Shown ("Cam2") && !Shown ("Cam1"));
		Run ("click Cameras ChangeCam");
		Assert.True (Shown ("Cam3") && !Shown ("Cam2"));
		Run ("click Cameras ChangeCam");
		Assert.True (Shown ("Cam1") && !Shown ("Cam3"));
	}

	[Fact]
	public void CheckpointsTurnAboutY () {
		Level (3);
		float y = Get ("Checkpoint1").transform.rotation.eulerAngles.y;
		Run ("wait 1");
		// Checkpoints turn 2 degrees a frame, 120 over 60 frames, wrapping at 360.
		Assert.Equal ((y + 120) % 360, Get ("Checkpoint1").transform.rotation.eulerAngles.y, 2);
	}
}
