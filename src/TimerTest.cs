using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerTest : MonoBehaviour {

	public Text levelTime;							// Level time text to set time to all level 

	public Text reason;								// Level Fail Reason Text ..
	public GameObject LevelFailPanel;				// Checkpoint wait and Level Fail Panel
	string str;										// String object to get Level time text to convert to int ..

	public float timer;								//  Time fo particular level as level no. assign in level time text
	bool isTimer;									// Boolean to start timer untill level fail ..
	public static TimerTest Instance = null;		// Timer test as a instance ..
	void Awake()
	{
		// Set in Awake so other scripts can use Instance from their Start.
		Instance = this;									// initialization as an instance in awake so other objects can reach it . . .
	}
	// Use this for initialization
	void Start () {
		// This must run before the parse. For a level outside 1 to 10, the text keeps its scene
		// value and has to be numeric, or int.Parse throws.
		LevelsTimer ();										// timer function to assign time on our level time text . .
		str = levelTime.text;								// text to string conversion for atore in string ..
		timer = int.Parse(str);								//  convert string to interge for the countdown of particular levels . .
		isTimer = true;										// true to get continues timer when isTimer is true ..
	}
	
	// Update is called once per frame
	void Update () {
		timer = timer - Time.deltaTime;						// decrease the timer with the help of time . . .
		// The "00" format rounds the value, so the fail fires once timer drops below 0.5, for
		// example 0.4 shows "00".
		levelTime.text = timer.ToString ("00");				//  string to level text for show level timer . . .
		// isTimer makes the fail fire once. Later frames still show "00" while timer goes
		// negative.
		if (levelTime.text == "00" && isTimer == true)
		{
			reason.text = "Time has been over.";			// reason text shown when level time ends
			isTimer = false;								//  get time to be end at 0
			StartCoroutine (loadFail ());					//  call fail counroutine to end game after level time is 0 . . .
		}
	}

	IEnumerator loadFail()									// fail counrutine which shows fail panel and pauses the game after a short wait
	{
		LevelFailPanel.SetActive(true);	
		// This uses scaled time, so the panel shows for 2.1 s before the game freezes. After
		// timeScale is 0, deltaTime is 0 and the countdown stops.
		yield return new WaitForSeconds (2.1f);
		Time.timeScale = 0;
	}

	/// <summary>
	/// These values are seconds per level, written as text because Start parses them back.
	/// </summary>
	public void LevelsTimer()								//  get time at particular level setting .  . .
	{
		if (MainMenu.levelNo == 1)
		{
			levelTime.text = "140";
		}
		else if (MainMenu.levelNo == 2)
		{
			levelTime.text = "174";
		}
		else if (MainMenu.levelNo == 3)
		{
			levelTime.text = "153";
		}
		else if (MainMenu.levelNo == 4)
		{
			levelTime.text = "230";
		}
		else if (MainMenu.levelNo == 5)
		{
			levelTime.text = "152";
		}
		else if (MainMenu.levelNo == 6)
		{
			levelTime.text = "110";
		}
		else if (MainMenu.levelNo == 7)
		{
			levelTime.text = "156";
		}
		else if (MainMenu.levelNo == 8)
		{
			levelTime.text = "230";
		}
		else if (MainMenu.levelNo == 9)
		{
			levelTime.text = "152";
		}
		else if (MainMenu.levelNo == 10)
		{
			levelTime.text = "110";
		}
	}
}
