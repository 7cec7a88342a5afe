using UnityEngine;

public class ControlMain : MonoBehaviour {


	public GameObject touchBtn;
	public GameObject SteerBtn;
	public GameObject tiltBtn;



	// Use this for initialization
	void Start () {
	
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
