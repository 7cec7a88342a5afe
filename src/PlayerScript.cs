/*
 * Tracks what the player drives into and ends the level. Trigger contacts add coins, checkpoints
 * or timer seconds, open a gate, or fail the level. A stone collision also fails it, and staying
 * in comp2 after touching comp1 fills the completion ring before the complete panel shows. The
 * counters are static, reset in Start and written to the UI each frame. Failing or completing sets
 * timeScale to 0, which freezes play until a GamePlay button sets it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PlayerScript : MonoBehaviour {

	public static float coins;
	public static float checkPoint;
	public static float timer;
	public Image completeImg;
	public Text levelFailReason;
	public Text coinsCounter;
	public Text checkPointCounter;
	public GameObject levelFailPanel;
	public GameObject levelCompletePanel;
	public GameObject FireObj;
	public AudioSource pickSound;
	bool isComplete;



	// Use this for initialization
	void Start () {

		coins = 0;
		checkPoint = 0;
		timer = 0;

		isComplete = false;

		completeImg.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {

		coinsCounter.text = coins.ToString ();

		checkPointCounter.text = checkPoint.ToString ();




	}


	/// <summary>
	/// Returning IEnumerator lets Unity run this as a coroutine, so the fire case can show the
	/// blast for 2 seconds before failing.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider col){
	
		if (col.gameObject.CompareTag ("coin")) {
			
			pickSound.Play ();
			
			col.gameObject.SetActive (false);
			
			coins += 10f;
			
		} 
		
		if (col.gameObject.CompareTag ("checkpoint")) {
			
			pickSound.Play ();
			
			col.gameObject.SetActive (false);
			checkPoint += 1f;
		}

		if (col.gameObject.CompareTag ("timer")) {
			
			pickSound.Play ();
			col.gameObject.SetActive (false);
			
			TimerTest.Instance.timer+=5;
		}

		if (col.gameObject.CompareTag ("gate")) {

			// Only raises the flag; GateOpen's Update consumes it and enables the animator for the
			// current level.
			GateOpen.isGate = true;
			col.gameObject.SetActive (false);

		}

		if (col.gameObject.CompareTag ("ground")) {

			levelFailReason.text = "you didn't follow road, and fell down.";
			Time.timeScale = 0;
			levelFailPanel.SetActive (true);

		}

		if (col.gameObject.CompareTag ("water")) {
			
			levelFailReason.text = "you fell down in water.";
			Time.timeScale = 0;
			levelFailPanel.SetActive (true);
			
		}

		if (col.gameObject.CompareTag ("fire")) {


			FireObj.SetActive(true);
			yield return new WaitForSeconds(2);
			levelFailReason.text = "you hitted a mine.";
			Time.timeScale = 0;
			levelFailPanel.SetActive (true);
			
		}
	}






	void OnTriggerStay(Collider other){

		if (other.gameObject.CompareTag ("comp1")) {

			// comp1 must be touched first, so reaching comp2 some other way does nothing.
			isComplete = true;

		}

		if (other.gameObject.CompareTag ("comp2") && isComplete) {

			// Each physics step in comp2 at normal speed adds 0.002, so a full ring takes 500
			// steps. Each step starts a new levelComplete, and the earliest one shows the panel 3
			// seconds later.
			completeImg.fillAmount += ( Time.timeScale*0.002f);

			StartCoroutine(levelComplete());
		
		}
	}

	void OnCollisionEnter(Collision col){
		
		if (col.gameObject.CompareTag ("stone")) {

			levelFailReason.text = "you hitted the Stone.";
			Time.timeScale = 0;
			levelFailPanel.SetActive (true);
			
		}
	}



	IEnumerator levelComplete(){

		yield return new WaitForSeconds (3);
		Time.timeScale = 0;
		levelCompletePanel.SetActive (true);
		
	}
}
