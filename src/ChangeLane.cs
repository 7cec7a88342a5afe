/*
 * Moves the Player transform between lanes along the z axis: the public LeftBtn and RightBtn
 * switch between the left, center and right flags and shift z by 3, while Update eases Player
 * toward target whenever a flag is set.
 */
using UnityEngine;

public class ChangeLane : MonoBehaviour {

	public Transform Player;
	private Transform PR;
	private Transform target;
	public bool left, center, right;

	// Use this for initialization
	void Start () {
		center = false;
		PR = Player;
		// target is the same Transform as Player, so writing target.position moves Player itself.
		target = Player;
		PR.position = Player.position;
	}

	// Update is called once per frame
	void Update () {
		changeLanePlayer ();
	}

	void changeLanePlayer(){
		if (center) {
			// Each frame this moves Player 0.00002 of the remaining distance toward target.
			Player.position = Vector3.Lerp(Player.position, target.position, 0.00002f);
		} else if(left){
			Player.position = Vector3.Lerp(Player.position, target.position, 0.00002f);
		} else if(right){
			Player.position = Vector3.Lerp(Player.position, target.position, 0.00002f);
		}				
	}

	public void LeftBtn(){
		if (right) {
			center = true;
			left = false;
			right = false;
			target = Player;
			// Going left from right lands in center, adding 3 to z; RightBtn mirrors this,
			// subtracting 3.
			target.position = new Vector3 (Player.position.x, Player.position.y, Player.position.z + 3f);
		} else  if(center){
			center = false;
			left = true;
			right = false;
			target = Player;
			target.position = new Vector3 (Player.position.x, Player.position.y, Player.position.z + 3f);
		} else if(!left){
			center = false;
			left = true;
			right = false;
			target = Player;
			target.position = new Vector3 (Player.position.x, Player.position.y, Player.position.z + 3f);
		}
	}
	public void RightBtn(){
		if (left) {
			center = true;
			left = false;
			right = false;
			target = Player;
			target.position = new Vector3 (Player.position.x, Player.position.y, Player.position.z - 3f);
		} else if(center){
			center = false;
			left = false;
			right = true;
			target = Player;
			target.position = new Vector3 (Player.position.x, Player.position.y, Player.position.z - 3f);
		} else if(!right){
			center = false;
			left = false;
			right = true;
			target = Player;
			target.position = new Vector3 (Player.position.x, Player.position.y, Player.position.z - 3f);
		}
	}
}
