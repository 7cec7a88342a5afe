/*
 * Cycles through three camera objects: each ChangeCam call turns off the first active one found
 * and turns on the next, wrapping from the third back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamChange : MonoBehaviour {
    public GameObject[] cams;

	void Start () {
        
    }
    void Update () {
        
    }

    public void ChangeCam()
    {
        // cams needs at least three entries. Checks run in order, so only the earliest active
        // camera changes, and nothing happens if none of the first three is active.
        if (cams[0].activeInHierarchy == true)
        {
            cams[0].SetActive(false);
            cams[1].SetActive(true);
        }
        else if (cams[1].activeInHierarchy == true)
        {
            cams[1].SetActive(false);
            cams[2].SetActive(true);
        }
        else if (cams[2].activeInHierarchy == true)
        {
            cams[2].SetActive(false);
            cams[0].SetActive(true);
        }
    }
}
