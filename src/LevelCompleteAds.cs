/*
 * Asks AdsScript for an ad each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteAds : MonoBehaviour {
    void OnEnable () {
        AdsScript.ShowAdOnLevelCompleteOrPause();
    }

    void OnDisable () {

    }
}
