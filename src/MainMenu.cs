/*
 * Runs the main menu and holds static choices that the gameplay scene reads after loading: level,
 * sound, control scheme, car and mode. Start begins preloading scene 2 with activation held back
 * and sets the sound buttons from the current volume. Each menu button calls MenuSelection with a
 * name, which switches child panels by index and records a choice. Picking a level or free mode
 * starts load_Loading, which shows the loading panel and then releases the preloaded scene. Update
 * eases the camera toward whichever of three car points is flagged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// Statics outlive scene loads. levelNo holds 1 to 10 from MenuSelection, and gameplay scripts
	/// index arrays with levelNo minus one.
	/// </summary>
	public static int levelNo;
	/// <summary>
	/// 0 means muted and 1 means full volume; GamePlay.Start turns it back into
	/// AudioListener.volume.
	/// </summary>
	public static int soundNo;
	/// <summary>
	/// 1 steer, 2 tilt, 3 touch; ControlMain reads it when gameplay starts.
	/// </summary>
	public static int controlNo;
	public static  int carNumber;
	/// <summary>
	/// Set in Start by loadLevel; load_Loading later flips its activation flag, so Start must have
	/// run first.
	/// </summary>
	AsyncOperation myAsync;
	AsyncOperation myAsync2;
	public GameObject SoundOn;
	public GameObject SoundOff;
	public GameObject left1;
	public GameObject left2;
	public GameObject right1;
	public GameObject right2;
	public GameObject next1;
	public GameObject next2;
	public GameObject next3;
	/// <summary>
	/// Camera targets for the three cars; the isP flags pick which one Update moves cam toward.
	/// </summary>
	public GameObject p1;
	public GameObject p2;
	public GameObject p3;
	public GameObject cam;

	public enum mode {checkpoint,challenging,free};
	public static mode myMode;

	/// <summary>
	/// GamePlay.Next sets this before returning here; true skips the opening ad and opens the level
	/// list straight away.
	/// </summary>
	public static bool isNext;
	
	public static bool isP1;
	public static bool isP2;
	public static bool isP3;


	static Dictionary<string,int> ms;
	// Use this for initialization
	void Start () {

		print ("accelration: " + Input.acceleration.x);


		isP1 = false;
		isP2 = false;
		isP3 = false;

		// The car resets to 1 each time the menu starts.
		carNumber =1;
		
		// Loads scene 2 in the background but holds it; it only appears once load_Loading allows
		// activation.
		StartCoroutine (loadLevel ());
		
		// Only a volume of exactly 0 or 1 updates the buttons and soundNo; any other value leaves
		// both as they were.
		if (AudioListener.volume == 0) {
			SoundOn.SetActive (false);
			SoundOff.SetActive (true);
			soundNo = 0;
		} else if (AudioListener.volume == 1) {
			SoundOn.SetActive (true);
			SoundOff.SetActive (false);
			soundNo = 1;
		}
		
		
		
		/***********   Ads functions ************/
		if (!isNext) {
			
			AdsScript.ShowAdmob();
		}
		
		
		// Coming back from a level opens the level list (child 2) in place of the main panel
		// (child 1).
		if (isNext) {
			transform.GetChild (2).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (false);
		}
		
		
		AdsScript.ShowBottomLeftBanner ();
		AdsScript.ShowTopLeftBanner ();
		/***********   Ads functions ************/
		
	}
	// Update is called once per frame
	void Update () {
		
		
		// Escape opens the quit panel (child 4) only while the main panel is active, once a
		// press: GetKeyDown is true only in the frame the key goes down.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			if (transform.GetChild (1).gameObject.activeInHierarchy) {
				
				transform.GetComponent<AudioSource> ().Play ();
				transform.GetChild (4).gameObject.SetActive (true);
			}
		}
		
		// Each frame closes 4% of the remaining gap, so the camera slows as it nears the target.
		// For example, 10 units away becomes 9.6 after one frame.
		if (isP1) {
			cam.transform.position = Vector3.Lerp (cam.transform.position,p1.transform.position,0.04f);
		}

		if (isP2) {
			cam.transform.position = Vector3.Lerp (cam.transform.position,p2.transform.position,0.04f);
		}

		if (isP3) {
			cam.transform.position = Vector3.Lerp (cam.transform.position,p3.transform.position,0.04f);
		}
		
		
		
		
		
		
		
	}
	
	/// <summary>
	/// The name is trimmed and lowercased, so " Level3 " matches "level3". Unknown names only play
	/// the click sound.
	/// </summary>
	public void MenuSelection(string str){

		str = str.Trim ();
		str = str.ToLower ();
		transform.GetComponent<AudioSource> ().Play ();
		
		switch (str) {
			
		// The ten level cases differ only in the number they store; each one then starts the
		// loading sequence.
		case "level1":

			
			levelNo = 1;
			StartCoroutine(load_Loading());
			
			break;
			
		case "level2":

			levelNo = 2;
			StartCoroutine(load_Loading());
			
			break;
			
		case "level3":
			levelNo = 3;
			StartCoroutine(load_Loading());
			break;
			
		case "level4":
			levelNo = 4;
			StartCoroutine(load_Loading());
			break;
			
		case "level5":
			levelNo = 5;
			StartCoroutine(load_Loading());
			break;
			
		case "level6":
			levelNo = 6;
			StartCoroutine(load_Loading());
			break;
			
		case "level7":
			levelNo = 7;
			StartCoroutine(load_Loading());
			break;
			
		case "level8":
			levelNo = 8;
			StartCoroutine(load_Loading());
			break;
			
		case "level9":
			levelNo = 9;
			StartCoroutine(load_Loading());
			break;
			
		case "level10":
			levelNo = 10;
			StartCoroutine(load_Loading());
			break;
			
		// Leaves the main panel for the car picker (child 3), whose next buttons lead on to the
		// level list.
		case "play":
			
			transform.GetChild (1).gameObject.SetActive (false);
			transform.GetChild (3).gameObject.SetActive (true);
			
			
			/***********   Ads functions ************/
			AdsScript.RemoveBottomLeftBanner();
			AdsScript.RemoveTopLeftBanner ();
			/***********   Ads functions ************/
			
			
			
			break;

		case "backfromlevel":
			
			transform.GetChild (3).gameObject.SetActive (true);
			transform.GetChild (2).gameObject.SetActive (false);
			AdsScript.ShowStartApp ();
			AdsScript.RemoveBottomLeftBanner();
			AdsScript.RemoveTopLeftBanner();
			
			
			break;
		case "backfrommode":
			
			transform.GetChild (1).gameObject.SetActive (true);
			transform.GetChild (5).gameObject.SetActive (false);
			
			
			break;
			
		case "rateus":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargotruck");
			break;
			
		// "soundon" is the button shown while sound plays, so pressing it mutes; "soundoff" does
		// the reverse.
		case "soundon":
			
			AudioListener.volume =0;
			soundNo = 0 ;
			SoundOn.SetActive (false);
			SoundOff.SetActive (true);
			break;
			
		case "soundoff":
			
			AudioListener.volume =1;
			soundNo = 1 ;
			SoundOn.SetActive (true);
			SoundOff.SetActive (false);
			break;
			
		case "yes":
			
			Application.Quit();
			break;
			
		case "no":
			
			transform.GetChild(4).gameObject.SetActive(false);

			break;


		
		//car cotrol seleteion
		case "setting":
			
			transform.GetChild (5).gameObject.SetActive (true);

			break;



		// These set controlNo to 1, 2 or 3 and close child 5.
		case "steer":


			transform.GetChild (5).gameObject.SetActive (false);
			controlNo = 1;
			break;
			
		case "tilt":
			
			transform.GetChild (5).gameObject.SetActive (false);
			controlNo = 2;
			break;
			
		case "touch":
			
			transform.GetChild (5).gameObject.SetActive (false);
			controlNo =3;
			break;
//change camera position
		case "right1":

			right1.SetActive(false);
			right2.SetActive(true);
			left1.SetActive(true);
			left2.SetActive(false);
			isP1 = false;
			isP2 = true;
			isP3 = false;
			next1.SetActive(false);
			next2.SetActive(true);
			next3.SetActive(false);
			break;


		case "right2":

			right1.SetActive(false);
			right2.SetActive(false);
			left1.SetActive(false);
			left2.SetActive(true);
			isP1 = false;
			isP2 = false;
			isP3 = true;
			next1.SetActive(false);
			next2.SetActive(false);
			next3.SetActive(true);
			break;

		case "left1":

			right1.SetActive(true);
			right2.SetActive(false);
			left1.SetActive(false);
			left2.SetActive(false);
			isP1 = true;
			isP2 = false;
			isP3 = false;
			next1.SetActive(true);
			next2.SetActive(false);
			next3.SetActive(false);
			break;
			
		// Picks the car in view, then moves from the car picker (child 3) to the level list (child
		// 2).
		case "next1":

			carNumber = 1;
			transform.GetChild (3).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (true);

			AdsScript.ShowBottomLeftBanner ();
			AdsScript.ShowTopLeftBanner ();

			break;


		case "next2":

			carNumber = 2;
			transform.GetChild (3).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (true);
			
			AdsScript.ShowBottomLeftBanner ();
			AdsScript.ShowTopLeftBanner ();
			
			break;

		case "next3":

			carNumber = 3;
			transform.GetChild (3).gameObject.SetActive (false);
			transform.GetChild (2).gameObject.SetActive (true);
			
			AdsScript.ShowBottomLeftBanner ();
			AdsScript.ShowTopLeftBanner ();
			
			break;


		case "backfromcar":
			
			transform.GetChild (3).gameObject.SetActive (false);
			transform.GetChild (1).gameObject.SetActive (true);

			AdsScript.ShowStartApp ();
			AdsScript.ShowBottomLeftBanner ();
			AdsScript.ShowTopLeftBanner ();

			
			break;
			
		/*************** mode selection ***********/
		case "checkpoint":
			
			// Checkpoint and challenging modes close child 5 and open the car picker. Free mode
			// hides child 6 and starts loading at once.
			myMode = mode.checkpoint;

			transform.GetChild (3).gameObject.SetActive(true);
			transform.GetChild (5).gameObject.SetActive(false);

			break;


		case "challenging":
			
			myMode = mode.challenging;
			
			transform.GetChild (3).gameObject.SetActive(true);
			transform.GetChild (5).gameObject.SetActive(false);
			
			break;

		case "free":
			
			myMode = mode.free;
			
			transform.GetChild (6).gameObject.SetActive(false);
			StartCoroutine(load_Loading());
			
			break;
			
			
			
		}
		
	}
	/// <summary>
	/// The yield waits on the operation, which stays unfinished while activation is held back. The
	/// coroutine ends only after load_Loading sets allowSceneActivation.
	/// </summary>
	IEnumerator loadLevel(){
		
		myAsync = Application.LoadLevelAsync (2);
		myAsync.allowSceneActivation = false;
		yield return myAsync;
		
		
	}
	
	/// <summary>
	/// Swaps the corner banners for the center one, which GamePlay.Start removes. It replaces the
	/// level list with the loading panel (child 0), waits three seconds of scaled time, then lets
	/// scene 2 activate.
	/// </summary>
	IEnumerator load_Loading(){

		AdsScript.RemoveBottomLeftBanner();
		AdsScript.RemoveTopLeftBanner ();

		AdsScript.ShowCenterBanner ();

		transform.GetChild (2).gameObject.SetActive(false);
		transform.GetChild (0).gameObject.SetActive(true);
		
		yield return new WaitForSeconds (3);
		myAsync.allowSceneActivation  = true;
		
		
	}
	
	
}
