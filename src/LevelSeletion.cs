using UnityEngine;
using UnityEngine.UI;

public class LevelSeletion : MonoBehaviour {

	public GameObject[] levels;

	public GameObject environ;

	// Use this for initialization
	void Start () {

		environ.SetActive (true);
		selectLevel ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Exactly one level object stays active. levelNo must be between 1 and levels.Length.
	/// </summary>
	public void selectLevel(){

		for (int i = 0; i< levels.Length; i++) {
		
			levels[i].SetActive(false);
		}
		levels [MainMenu.levelNo - 1].SetActive (true);

	}
}
