using UnityEngine;
using UnityEngine.UI;

public class LevelLockImages : MonoBehaviour {
	
	
	
	public GameObject[] levels;
	// Use this for initialization
	void OnEnable(){
		
		
		int levelNumber = PlayerPrefs.GetInt ("levels");
		unlock (levelNumber);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// levels[0] is level 2, and level 1 is never locked. With no saved value, GetInt returns 0 and
	/// nothing unlocks. After the last level the count runs past the array, which ends the loop.
	/// </summary>
	void unlock(int num){
		
		
		
		for(int i=2; i<=num && i-2<levels.Length; i++){
			
			levels[i-2].GetComponent<Button>().interactable = true;
			
		}
		
		
	}
	
}
