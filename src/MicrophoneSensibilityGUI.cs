/*
 * Lets buttons change the shared microphone sensibility, with the slider set up from its range and
 * current value. After a 0.5 s hold, the coroutine adds roughly speed per second to
 * GameProperties.microphoneSensibility, clamped to 0–3, and mirrors it on the slider until
 * ButtonExited stops it. For example, at speed 1 a value of 1 reaches 3 in about 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MicrophoneSensibilityGUI : MonoBehaviour {

	public Slider slider;
	private IEnumerator selectButton_coroutine;

	// Use this for initialization
	void Start () {
		slider.minValue = GameProperties.minMicrophoneSensibility;
		slider.maxValue = GameProperties.maxMicrophoneSensibility;
		slider.value = GameProperties.microphoneSensibility;
	}

	public void ChangeSensibilityButton(float speed)
    {
		selectButton_coroutine = ChangeSensibility(speed, 0.5f);
        StartCoroutine(selectButton_coroutine);
	}

	private IEnumerator ChangeSensibility(float speed, float selectDuration)
	{
		yield return new WaitForSeconds(selectDuration);
		while(true)
		{
			float newValue = GameProperties.microphoneSensibility + speed*Time.deltaTime;
			GameProperties.microphoneSensibility = Mathf.Clamp(newValue, GameProperties.minMicrophoneSensibility, GameProperties.maxMicrophoneSensibility);
			slider.value = GameProperties.microphoneSensibility;
			Debug.Log(GameProperties.microphoneSensibility);
			yield return new WaitForFixedUpdate();
		}
	}
	
	public void ButtonExited()
    {
		StopCoroutine(selectButton_coroutine);
    }

}
