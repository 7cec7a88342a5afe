using UnityEngine;

public class PlayerSpawnsPoint : MonoBehaviour {

	public GameObject Player;							//PLayer'd Car object save in Public ..
	public GameObject[] spawnPoints;			//All level's Spawn points ae save in array and access all points to get player spawn ...
	public GameObject cam;

	// Use this for initialization
	void Start () {
		PlayerSpawn ();											//Calling Player spwan function to get Player Position at particular platform ..
	}
	
	void Update () {

	}
	/// <summary>
	/// levelNo is 1-based, so level 1 uses spawnPoints[0]. The array needs at least levelNo
	/// entries. The camera takes the same pose as the car.
	/// </summary>
	void PlayerSpawn()									//Player Spawn function contain Player and camera's position and rotation at platform ..
	{
		Player.transform.position = spawnPoints [MainMenu.levelNo - 1].transform.position;
		Player.transform.rotation = spawnPoints [MainMenu.levelNo - 1].transform.rotation;
		cam.transform.position = spawnPoints [MainMenu.levelNo - 1].transform.position;
		cam.transform.rotation = spawnPoints [MainMenu.levelNo - 1].transform.rotation;
	}
}
