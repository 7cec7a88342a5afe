using UnityEngine;
using UnityEngine.UI;

public class TerrainCollusion : MonoBehaviour {

	public GameObject levelFailPanel;
	public Text reason;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any Cargo-tagged object colliding with this object fails the level and stops time.
	/// </summary>
	void OnCollisionEnter(Collision col){

		if (col.gameObject.CompareTag ("Cargo")) {
			reason.text = "your luggage has been felled down.";
			Time.timeScale = 0;
			levelFailPanel.SetActive (true);
		}
	}
}
