using UnityEngine;
using UnityEngine.UI;

public class MicrophoneIcon : MonoBehaviour {

	public Color micOnColor;
	public Color micOffColor;
	public Color micDisabledColor;
	private Image image;
	
	// Use this for initialization
	void Awake () {
		// Fetched in Awake so setColorMagnitude works when other scripts call it in their Start.
		this.image = GetComponent<Image>();
	}

	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{		
		
	}

	//Fades the microphone icon from mic off to mic on color, according to the args
	public void setColorMagnitude(float magnitude)
	{
		// Out-of-range input is clamped, so the negative activeness from AudioRecord shows the off
		// colour.
		magnitude = Mathf.Clamp01(magnitude);
		this.image.color = Color.Lerp(micOffColor, micOnColor, magnitude);
	}

	public void setDisabledColor()
	{
		this.image.color = micDisabledColor;
	}
}
