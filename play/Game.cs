/*
 * Builds the game's three scenes in code and drives a run from text commands. Main boots a run,
 * then feeds each input line to Do until input ends or the game quits. Do turns a line into a
 * click, key, trigger, collision, wait or dump, and always ends with one Host frame, even after an
 * error. Boot clears the game assembly's writable statics and hands Splash, Menu and Gameplay to
 * Host as scenes 0, 1 and 2. Host runs a builder on each load while it sends no messages, so the
 * builders only wire objects and fields, and the scripts get Awake and OnEnable afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: its three scenes, built from the scripts in src/, and the player's commands,
/// one a line, each ending with one frame (a wait's last, a stay's last step's).
/// </summary>
public static class Game {

	/// <summary>
	/// Quit is checked before each read, so a command that quits the game ends the loop without
	/// reading another line.
	/// </summary>
	static void Main () {
		Boot ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	/// <summary>
	/// A new run: the scripts' statics as a fresh process has them, then the splash.
	/// </summary>
	public static void Boot () {
		// Sets every static field of every type in MainMenu's assembly to its type's default (0,
		// false or null), skipping constants and readonly fields, so values left by an earlier run
		// in the same process, as in the tests, don't carry over.
		foreach (FieldInfo f in typeof (MainMenu).Assembly.GetTypes ().SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		}
		// The order of the builders fixes the scene numbers: Splash is 0, Menu 1, Gameplay 2, the
		// numbers Application.loadedLevel and Show report.
		Host.Boot (Splash, Menu, Gameplay);
	}

	public static void Do (string line) {
		// Splits into at most four pieces, and the fourth keeps its inner and edge spaces, so
		// "click Menu MenuSelection  Level3 " passes " Level3 " as one argument.
		string[] words = line.Split (' ', 4);
		try {
			switch (words [0]) {
			case "click":
				// Words after the method become string arguments. Host picks the first method of
				// that name taking no more parameters than given, so with no fourth word only
				// parameterless receivers run. Find sees only active objects, so a hidden panel
				// can't be clicked directly.
				Find (words [1]).SendMessage (words [2], words.Skip (3).ToArray ());
				break;
			case "key":
				// The key is held only for the frame that ends this command; GetKeyDown reports it
				// on that frame unless the frame before held it too.
				Host.Hold (Enum.Parse<KeyCode> (words [1]));
				break;
			case "enter":
				// Each side receives the other's Collider, or null if the other has none.
				Touch (Find (words [1]), Find (words [2]), "OnTriggerEnter");
				break;
			case "stay":
				// STEPS defaults to 1; each step sends OnTriggerStay both ways and is followed by
				// a frame, the last being Do's own, so "stay A B 10" gives ten messages and ten
				// frames.
				for (int i = words.Length > 3 ? int.Parse (words [3]) : 1; i > 0; i--) {
					Touch (Find (words [1]), Find (words [2]), "OnTriggerStay");
					if (i > 1) Host.Frame ();
				}
				break;
			case "hit":
				GameObject a = Find (words [1]), b = Find (words [2]);
				// Both sides get a Collision naming the other, so neither object needs a Collider.
				Host.Message (a, "OnCollisionEnter", new Collision (b));
				Host.Message (b, "OnCollisionEnter", new Collision (a));
				break;
			case "wait":
				// Seconds become frames at 60 a second, rounded. The loop stops one short because
				// Do ends with a frame, so "wait 1" is 60 frames, "wait 0.1" is 6, and "wait 0" is
				// still 1.
				for (int i = (int) Math.Round (double.Parse (words [1]) * 60); i > 1; i--) {
					Host.Frame ();
				}
				break;
			case "show":
				Show ();
				break;
			default:
				throw new ArgumentException ("commands: click OBJECT METHOD [ARGUMENT], key KEYCODE, enter A B, stay A B [STEPS], hit A B, wait SECONDS, show");
			}
		} catch (Exception e) {
			// A line with too few words fails on the missing word and is reported that way; other
			// failures print their own message, and the frame below still runs.
			Console.WriteLine ("\"" + line + "\": " + (e is IndexOutOfRangeException ? "too few words" : e.Message));
		}
		Host.Frame ();
	}

	/// <summary>
	/// Looks only at objects active in hierarchy; the throw turns a miss into the message Do
	/// prints.
	/// </summary>
	static GameObject Find (string name) => GameObject.Find (name) ?? throw new ArgumentException ("no active object " + name);

	static void Touch (GameObject a, GameObject b, string message) {
		Host.Message (a, message, b.GetComponent<Collider> ());
		Host.Message (b, message, a.GetComponent<Collider> ());
	}

	/// <summary>
	/// Prints one line of global settings and menu statics, then every root's active subtree, two
	/// spaces deeper per level.
	/// </summary>
	static void Show () {
		Console.WriteLine ($"scene {Application.loadedLevel} timeScale {Time.timeScale} volume {AudioListener.volume} pause {AudioListener.pause} levels {PlayerPrefs.GetInt ("levels")} levelNo {MainMenu.levelNo} carNumber {MainMenu.carNumber} soundNo {MainMenu.soundNo} controlNo {MainMenu.controlNo} myMode {MainMenu.myMode}");
		foreach (GameObject go in Host.roots) {
			Show (go, "");
		}
	}

	static void Show (GameObject go, string indent) {
		// An inactive object hides its whole subtree, active children included.
		if (!go.activeSelf) return;
		// Components whose state is empty, such as colliders and transforms at default, add
		// nothing to the line.
		string state = string.Join (", ", go.GetComponents<Component> ().Select (State).Where (s => s != ""));
		Console.WriteLine (indent + go.name + (state == "" ? "" : ": " + state));
		for (int i = 0; i < go.transform.childCount; i++) {
			Show (go.transform.GetChild (i).gameObject, indent + "  ");
		}
	}

	/// <summary>
	/// A Transform shows only the parts that differ from the default value, and a Collider maps to
	/// empty text, so trigger objects print as bare names. Any type not listed prints its class
	/// name.
	/// </summary>
	static string State (Component c) => c switch {
		Transform t => string.Join (" ", new [] {
			t.position.Equals (default (Vector3)) ? "" : "position " + t.position,
			t.rotation.Equals (default (Quaternion)) ? "" : "rotation " + t.rotation.eulerAngles }.Where (s => s != "")),
		Text t => "text \"" + t.text + "\"",
		Image i => "fill " + i.fillAmount,
		Button b => "interactable " + b.interactable,
		Renderer r => "texture " + r.material.mainTexture?.name + " color " + r.material.color,
		Terrain t => "layers " + string.Join (" ", t.terrainData.splatPrototypes.Select (p => "[" + p.texture.name + " tile " + p.tileSize + " smoothness " + p.smoothness + "]")),
		Animator a => "Animator enabled " + a.enabled,
		AudioSource a => "AudioSource plays " + a.plays,
		RCCCarControllerV2 r => "RCCCarControllerV2 steeringWheelControl " + r.steeringWheelControl + " useAccelerometerForSteer " + r.useAccelerometerForSteer,
		Collider => "",
		_ => c.GetType ().Name,
	};

	/// <summary>
	/// Objects built inside a scene builder join silently: SetActive sends nothing while Host is
	/// building, and Host wakes the active ones after the builder returns. Objects built inactive
	/// get Awake only when they are later shown.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent.transform);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Makes a new object holding one component T and returns the component, not the object.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj (name, parent, active).AddComponent<T> ();

	/// <summary>
	/// Sets the position and a turn about y only; for example, Spawn2 gets (200, 1, 20) turned 60
	/// degrees.
	/// </summary>
	static GameObject At (GameObject go, float x, float y, float z, float turn = 0) {
		go.transform.position = new Vector3 (x, y, z);
		go.transform.rotation = Quaternion.Euler (0, turn, 0);
		return go;
	}

	/// <summary>
	/// A root object with a Collider, so enter, stay and hit can address it, and with a tag the
	/// scripts can compare.
	/// </summary>
	static GameObject Trigger (string name, string tag) {
		GameObject go = Obj (name);
		go.tag = tag;
		go.AddComponent<Collider> ();
		return go;
	}

	static GameObject Paint (string name, GameObject parent, Material material) {
		Renderer renderer = Add<Renderer> (name, parent);
		renderer.material = material;
		return renderer.gameObject;
	}

	/// <summary>
	/// Names run from 1, so Textures ("SnowTex4", 4) gives SnowTex4_1 to SnowTex4_4.
	/// </summary>
	static Texture2D[] Textures (string name, int count) => Enumerable.Range (1, count).Select (i => new Texture2D { name = name + "_" + i }).ToArray ();

	static void Splash () {
		// The bar, spinner and percent text are children of the splash object, so Show lists them
		// under Splash.
		Loading1 splash = Add<Loading1> ("Splash");
		splash.loadImg = Add<Image> ("LoadBar", splash.gameObject);
		splash.img = Add<Image> ("Spinner", splash.gameObject);
		splash.myText = Add<Text> ("Percent", splash.gameObject);
	}

	static void Menu () {
		MainMenu menu = Add<MainMenu> ("Menu");
		GameObject root = menu.gameObject;
		root.AddComponent<AudioSource> ();
		// The loading, level, car, quit, mode and sixth panels all start hidden, leaving MainPanel
		// and its two sound buttons as the visible set.
		Loading2 loading = Add<Loading2> ("LoadingPanel", root, false);
		loading.loadImg = Add<Image> ("LoadBar", loading.gameObject);
		loading.img = Add<Image> ("Spinner", loading.gameObject);
		loading.myText = Add<Text> ("Percent", loading.gameObject);
		GameObject main = Obj ("MainPanel", root);
		menu.SoundOn = Obj ("SoundOn", main);
		menu.SoundOff = Obj ("SoundOff", main);
		LevelLockImages levels = Add<LevelLockImages> ("LevelPanel", root, false);
		// Makes buttons Level2 to Level10, nine in all, each locked as not interactable; there is
		// no Level1 button.
		levels.levels = Enumerable.Range (2, 9).Select (i => Add<Button> ("Level" + i, levels.gameObject)).Select (b => { b.interactable = false; return b.gameObject; }).ToArray ();
		GameObject cars = Obj ("CarPanel", root, false);
		// Only Right1 and Next1 start visible, the controls for the first car.
		menu.left1 = Obj ("Left1", cars, false);
		menu.left2 = Obj ("Left2", cars, false);
		menu.right1 = Obj ("Right1", cars);
		menu.right2 = Obj ("Right2", cars, false);
		menu.next1 = Obj ("Next1", cars);
		menu.next2 = Obj ("Next2", cars, false);
		menu.next3 = Obj ("Next3", cars, false);
		Obj ("QuitPanel", root, false);
		Obj ("ModePanel", root, false);
		Obj ("Panel6", root, false);
		// The camera starts at P1's spot; P2 and P3 sit 10 and 20 further along x.
		menu.cam = At (Obj ("MenuCamera"), 0, 2, -10);
		menu.p1 = At (Obj ("P1"), 0, 2, -10);
		menu.p2 = At (Obj ("P2"), 10, 2, -10);
		menu.p3 = At (Obj ("P3"), 20, 2, -10);
	}

	static void Gameplay () {
		GamePlay gamePlay = Add<GamePlay> ("GamePlay");
		gamePlay.gameObject.AddComponent<AudioSource> ();
		SoundController sound = Add<SoundController> ("PausePanel", null, false);
		gamePlay.pausePanel = sound.gameObject;
		// One WritingPanel object, active and a root of its own, is shared by GamePlay and
		// SoundController.
		gamePlay.writingPanel = sound.WritingPanel = Obj ("WritingPanel");
		Text coins = Add<Text> ("CoinsCounter", null, false);
		Text checkpoints = Add<Text> ("CheckpointCounter", null, false);
		gamePlay.coinsCounter = coins.gameObject;
		gamePlay.checkpointCounter = checkpoints.gameObject;
		GameObject fail = Add<LevelFailADs> ("LevelFailPanel", null, false).gameObject;
		// One FailReason text is shared by the timer, the player and the terrain, so whichever of
		// them fails the level writes its reason there.
		Text reason = Add<Text> ("FailReason", fail);
		GameObject complete = Add<LevelCompleteAds> ("LevelCompletePanel", null, false).gameObject;
		complete.AddComponent<LevelLock> ();
		Image bar = Add<Image> ("CompleteBar");
		TimerTest timer = Add<TimerTest> ("Timer");
		timer.levelTime = Add<Text> ("LevelTime", timer.gameObject);
		// Starting text, in place until a script sets the level's own time.
		timer.levelTime.text = "100";
		timer.reason = reason;
		timer.LevelFailPanel = fail;

		PlayerScript player = Add<PlayerScript> ("Player");
		GameObject car = player.gameObject;
		CarSelection bodies = car.AddComponent<CarSelection> ();
		ControlMain control = car.AddComponent<ControlMain> ();
		car.AddComponent<RCCCarControllerV2> ();
		player.pickSound = car.AddComponent<AudioSource> ();
		// This Collider is what the car's trigger and collision partners receive in enter and
		// stay.
		car.AddComponent<Collider> ();
		player.completeImg = bar;
		player.levelFailReason = reason;
		player.coinsCounter = coins;
		player.checkPointCounter = checkpoints;
		player.levelFailPanel = fail;
		player.levelCompletePanel = complete;
		bodies.body1 = Obj ("Body1", car);
		bodies.body2 = Obj ("Body2", car);
		bodies.body3 = Obj ("Body3", car);
		player.FireObj = Obj ("Fire", car, false);
		control.touchBtn = Obj ("TouchBtn", null, false);
		control.SteerBtn = Obj ("SteerBtn");
		control.tiltBtn = Obj ("TiltBtn", null, false);
		Add<ChangeLane> ("Lanes").Player = car.transform;

		CamChange cameras = Add<CamChange> ("Cameras");
		// Only Cam1 starts active, and the spawn points are given it as their camera.
		cameras.cams = new [] { Obj ("Cam1", cameras.gameObject), Obj ("Cam2", cameras.gameObject, false), Obj ("Cam3", cameras.gameObject, false) };
		PlayerSpawnsPoint spawns = Add<PlayerSpawnsPoint> ("Spawns");
		spawns.Player = car;
		spawns.cam = cameras.cams [0];
		// Spawn i sits at (100i, 1, 10i) turned 30i degrees; Spawn3, for example, is at (300, 1,
		// 30) turned 90.
		spawns.spawnPoints = Enumerable.Range (1, 10).Select (i => At (Obj ("Spawn" + i, spawns.gameObject), 100 * i, 1, 10 * i, 30 * i)).ToArray ();

		LevelSeletion levels = Add<LevelSeletion> ("Levels");
		levels.levels = Enumerable.Range (1, 10).Select (i => Obj ("Level" + i, levels.gameObject)).ToArray ();
		levels.environ = Obj ("Environment", levels.gameObject, false);
		GateOpen gates = Add<GateOpen> ("Gates");
		// Gate i is a child of Level i, so hiding a level also hides its gate.
		gates.openingGate = levels.levels.Select ((level, i) => Obj ("Gate" + (i + 1), level)).ToArray ();
		// myAnim[i] is the Animator of openingGate[i], and each starts disabled.
		gates.myAnim = gates.openingGate.Select (gate => gate.AddComponent<Animator> ()).ToArray ();
		foreach (Animator animator in gates.myAnim) {
			animator.enabled = false;
		}

		Terrain terrain = Add<Terrain> ("Terrain");
		TextureChanger textures = terrain.gameObject.AddComponent<TextureChanger> ();
		textures.trn = terrain;
		textures.SnowTex = Textures ("SnowTex", 2);
		textures.SnowTex2 = Textures ("SnowTex2", 2);
		textures.SnowTex3 = Textures ("SnowTex3", 2);
		textures.SnowTex4 = Textures ("SnowTex4", 4);
		textures.SnowTex5 = Textures ("SnowTex5", 2);
		// The terrain gets the same fail panel and reason text as the player, plus a Collider of
		// its own.
		TerrainCollusion collusion = terrain.gameObject.AddComponent<TerrainCollusion> ();
		collusion.levelFailPanel = fail;
		collusion.reason = reason;
		terrain.gameObject.AddComponent<Collider> ();

		Road_TreeTextures roads = Add<Road_TreeTextures> ("Roads");
		roads.desertRoad = new Texture { name = "DesertRoad" };
		roads.iceRoad = new Texture { name = "IceRoad" };
		roads.grassyTree = new Texture { name = "GrassyTree" };
		roads.iceTree = new Texture { name = "IceTree" };
		roads.DesertTree = new Texture { name = "DesertTree" };
		// Each road renderer holds its own material, so a change made through roads.roads shows on
		// that road.
		roads.roads = new [] { Paint ("Road1", roads.gameObject, new Material { name = "Road1Material" }), Paint ("Road2", roads.gameObject, new Material { name = "Road2Material" }) };
		roads.tree = new Material { name = "TreeMaterial" };
		// Trees renders with roads.tree itself, so a texture set on that material shows on the
		// Trees object.
		Paint ("Trees", roads.gameObject, roads.tree);

		// Thirteen tagged trigger roots, all at the origin; only the two checkpoints carry a
		// script, which turns them about y.
		Trigger ("Coin1", "coin");
		Trigger ("Coin2", "coin");
		Trigger ("Checkpoint1", "checkpoint").AddComponent<RotateCheckpoint> ().rotateY = true;
		Trigger ("Checkpoint2", "checkpoint").AddComponent<RotateCheckpoint> ().rotateY = true;
		Trigger ("TimerPickup", "timer");
		Trigger ("GateTrigger", "gate");
		Trigger ("Ground", "ground");
		Trigger ("Water", "water");
		Trigger ("Mine", "fire");
		Trigger ("Finish1", "comp1");
		Trigger ("Finish2", "comp2");
		Trigger ("Stone", "stone");
		Trigger ("Cargo", "Cargo");
	}
}
