/*
 * Pauses all audio and hides the writing panel while this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour {

	public GameObject WritingPanel;

	void OnEnable(){

		WritingPanel.SetActive (false);
		AudioListener.pause = true;
	}

	void OnDisable(){
		AudioListener.pause = false;

	}

}
