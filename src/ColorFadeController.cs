/*
 * Shows a full-screen color overlay whose alpha follows a fade-in, hold and fade-out timeline.
 * ColorFade sets the color and starts a coroutine that recomputes the shared alpha each frame from
 * real time. Update copies the color and alpha to the panel image every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorFadeController : MonoBehaviour {

	public static ColorFadeController instance;
	public Image colorFadePanelImage;
	private Color currentColorFade = new Color(0, 0, 0);
	private bool colorFadeFlag = false;
	private float alphaFadeColor;
	
	void Start()
	{
		if(instance != null)
		{
			Debug.LogError("An instance of ScreenEffects already exists!");
		}
		// The instance is assigned here even when one already exists, and only from Start, so
		// callers must run after this Start.
		instance = this;
		this.colorFadePanelImage.color = new Color(0, 0, 0, 0);
	}
	
	void Update()
	{
		this.colorFadePanelImage.color = new Color(this.currentColorFade.r,
												   this.currentColorFade.g,
												   this.currentColorFade.b,
												   this.alphaFadeColor);
	}

	/*
	* Handles color fade, all argument in s
	* colorScreenLength: time before the fading out occurs
	*/
	public void ColorFade(float fadeInLength, float fadeOutLength, float colorScreenLength, Color color)
	{
		this.currentColorFade = color;
		StartCoroutine(ColorFadeCoroutine(fadeInLength, fadeOutLength, colorScreenLength));
		this.colorFadeFlag = true;
	}
	
	private IEnumerator ColorFadeCoroutine(float fadeInLength, float fadeOutLength, float colorScreenLength)
	{
		float totalLength = fadeInLength + fadeOutLength + colorScreenLength;
		// Real time is used, so the fade ignores Time.timeScale.
		float startTime = Time.realtimeSinceStartup;
		float elapsedTime = 0;
		while(elapsedTime < totalLength)
		{
			elapsedTime = Time.realtimeSinceStartup - startTime;
			if(elapsedTime < fadeInLength)
			{
				alphaFadeColor = elapsedTime / fadeInLength;
			}
			else if(elapsedTime >= fadeInLength && elapsedTime < fadeInLength + colorScreenLength)
			{
				alphaFadeColor = 1;
			}
			else
			{
				// For example, with fade-in 0, hold 0 and fade-out 2, alpha at 1 s is 1 - 1/2 =
				// 0.5.
				alphaFadeColor = 1 - (elapsedTime - fadeInLength - colorScreenLength)/fadeOutLength;
			}
			yield return new WaitForEndOfFrame();
		}
		this.colorFadeFlag = false;
	}
}
