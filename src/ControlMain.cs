using UnityEngine;

public class ControlMain : MonoBehaviour {


	public GameObject touchBtn;
	public GameObject SteerBtn;
	public GameObject tiltBtn;



	// Use this for initialization
	void Start () {
		// The menu's control choice: 1 steer, 2 tilt, 3 touch. Any other value leaves the
		// controller as it is.
		if (MainMenu.controlNo == 1) {
			steer ();
		} else if (MainMenu.controlNo == 2) {
			Tilt ();
		} else if (MainMenu.controlNo == 3) {
			touch ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// The modes cycle steer, tilt, touch. Each mode shows only the button that switches to the
	/// next mode.
	/// </summary>
	public void steer(){

		touchBtn.SetActive (false);
		SteerBtn.SetActive (false);
		tiltBtn.SetActive (true);

		// Both flags are always written together. With both false, the controller uses touch
		// steering.
		transform.GetComponent<RCCCarControllerV2> ().steeringWheelControl = true;
		transform.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;


	}
	public void Tilt(){

		touchBtn.SetActive (true);
		SteerBtn.SetActive (false);
		tiltBtn.SetActive (false);
		transform.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		transform.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = true;
	}
	public void touch(){

		touchBtn.SetActive (false);
		SteerBtn.SetActive (true);
		tiltBtn.SetActive (false);
		transform.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		transform.GetComponent<RCCCarControllerV2> ().useAccelerometerForSteer = false;
	}
}
