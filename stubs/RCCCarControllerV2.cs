// Stand-in for the Realistic Car Controller package, which is not to be had here: only the two
// steering flags that ControlMain sets.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public bool steeringWheelControl;
	public bool useAccelerometerForSteer;
}
