using UnityEngine;

public class GateOpen : MonoBehaviour {
	
	/// <summary>
	/// This array is indexed by levelNo - 1, so it needs one animator per level, in level order.
	/// </summary>
	public Animator[] myAnim;
	public static bool isGate;
	public GameObject[] openingGate; 
	
	// Use this for initialization
	void Start () {

		isGate = false;

		for (int i=0; i<openingGate.Length; i++) {

			openingGate [i].SetActive (true);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isGate) {

			// The flag is cleared before opening, so one gate trigger opens the gate once.
			isGate = false;
			OpenTheGates ();
		}
	}
	
	
	void OpenTheGates(){
		
		myAnim [MainMenu.levelNo-1].enabled = true;
		
	}
	
	
	
}
