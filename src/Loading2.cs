using UnityEngine;
using UnityEngine.UI;

public class Loading2 : MonoBehaviour {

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
		// At 0.0077 per frame, the bar fills in about 130 frames, roughly 2.2 s at 60 fps.
		// fillAmount clamps at 1, so the text stops at 100%.
		loadImg.fillAmount += 0.0077f*Time.timeScale;
		img.transform.Rotate (0, 0, 35);
		myText.text = (loadImg.fillAmount * 100).ToString("00") + "%";

	}
}
