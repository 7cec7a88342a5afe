using UnityEngine;
using UnityEngine.UI;

public class Loading1 : MonoBehaviour {

	public static bool isAds;

	public Image loadImg,img;

	public Text myText;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		loadImg.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// At 0.0062 per frame, the bar fills in about 161 frames, roughly 2.7 s at 60 fps. Scaling
		// by timeScale freezes it at 0.
		loadImg.fillAmount += 0.0062f*Time.timeScale;
		img.transform.Rotate (0, 0, 2);
		myText.text = (loadImg.fillAmount * 100).ToString("00") + "%";
		// A full bar opens the main menu.
		if (loadImg.fillAmount >= 1) {
			Application.LoadLevel (1);
		}

	}
}
