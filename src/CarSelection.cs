/*
 * Shows one of three car bodies in the scene, picked by the car number the main menu stored before
 * loading it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	public GameObject body1;
	public GameObject body2;
	public GameObject body3;

	int level =1;

	// Use this for initialization
	void Start () {	
		selectCars ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void selectCars(){


		// All three are hidden first, so a car number outside 1 to 3 leaves none shown.
		body1.SetActive (false);
		body2.SetActive (false);
		body3.SetActive (false);

		if (MainMenu.carNumber == 1) {
			body1.SetActive(true);
		} else if (MainMenu.carNumber == 2) {
			body2.SetActive(true);
		} else if (MainMenu.carNumber == 3) {
			body3.SetActive(true);
		}
	}
}
