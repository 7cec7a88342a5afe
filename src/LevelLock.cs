/*
 * When enabled, raises the saved "levels" preference to MainMenu.levelNo + 1 but never lowers it;
 * for example, finishing level 3 stores 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLock : MonoBehaviour {

    void OnEnable () {
        if(PlayerPrefs.GetInt("levels") < MainMenu.levelNo+1){
            PlayerPrefs.SetInt("levels", MainMenu.levelNo+1);
        }
    }
    void OnDisable() {

    }
}
