using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// This class handles in-level pause, restart, menu and next actions. Each one plays the click
/// sound on this object's AudioSource first.
/// </summary>
public class GamePlay : MonoBehaviour {

	public GameObject pausePanel;
	public GameObject writingPanel;

	//level2
	public GameObject  coinsCounter;

	//level3
	public GameObject checkpointCounter;



	// Use this for initialization
	void Start () {

		// Only Next sets this flag again. So MainMenu opens on the level panel only when arriving
		// from Next.
		MainMenu.isNext = false;
		Time.timeScale = 1;

		// soundNo values other than 0 or 1 leave the listener volume as it was.
		if (MainMenu.soundNo == 0) {
			AudioListener.volume = 0;
		} else if (MainMenu.soundNo == 1) {
			AudioListener.volume = 1;
		}

		ShowCounters ();

		AdsScript.RemoveCenterBanner ();
		AdsScript.ShowAdmob ();
		AdsScript.ShowTopLeftBanner ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// pause function
	/// </summary>
	public void Pause(){

		transform.GetComponent<AudioSource> ().Play ();
		// Time.timeScale is global and outlives scene loads. So every action below that leaves
		// this state resets it to 1 first.
		Time.timeScale = 0;
		pausePanel.SetActive (true);
		AdsScript.ShowAdOnLevelCompleteOrPause ();
	}


	/// <summary>
	/// resume after pause  
	/// </summary>
	public void Resume(){
		transform.GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		pausePanel.SetActive (false);
	}


	/// <summary>
	/// restart the game
	/// </summary>
	public void Restart(){
		transform.GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// go to main menu
	/// </summary>

	public void Menu(){
		transform.GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		Loading1.isAds =true;
		Application.LoadLevel (0);

		AdsScript.RemoveTopLeftBanner ();
	}

	/// <summary>
	/// go to next level
	/// </summary>
	public void Next(){
		transform.GetComponent<AudioSource> ().Play ();
		Time.timeScale = 1;
		// MainMenu.Start reads this flag: it skips the Admob call and opens on the level panel
		// instead of the main panel.
		MainMenu.isNext = true;
		Application.LoadLevel (1);



		AdsScript.RemoveTopLeftBanner ();
	}

	public void CloseWritingPanel(){

		writingPanel.SetActive (false);
	}

	/// <summary>
	/// Only levels 2 and 3 switch a counter on. Other levels leave both counters untouched.
	/// </summary>
	void ShowCounters(){

		if (MainMenu.levelNo == 2) {

			coinsCounter.SetActive (true);

		} else if (MainMenu.levelNo == 3) {

			checkpointCounter.SetActive (true);
		}
	}
}
