/*
 * Asks AdsScript for a level-fail ad each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailADs : MonoBehaviour {

    void OnEnable()
    {
        AdsScript.ShowAdOnLevelFail();
    }

    void OnDisable()
    {

    }
}
