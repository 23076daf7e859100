/*
 * Turns hover events into delayed actions. Each Entered method stores a wait-then-act coroutine in
 * one static field and starts it, and ButtonExited stops the stored one, so leaving a button
 * before its delay ends cancels the action. The actions are choosing the next dialog answer,
 * replaying a sound, loading a level or quitting behind a black fade, and playing a clip.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonEvent : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every ButtonEvent, and only the most recently started selection
	/// can be cancelled.
	/// </summary>
	private static IEnumerator selectButton_coroutine;
	
	// Use this for initialization
	void Start () {
		// With no fade-in and no hold, the screen starts fully black and clears over 2 seconds.
		ColorFadeController.instance.ColorFade(0, 2, 0, Color.black);
	}

	// Update is called once per frame
	void Update ()
	{		
		
	}

	private IEnumerator SelectScriptButton(float duration, int answerNum)
	{
		yield return new WaitForSeconds(duration);
		InterfaceManager.GetInstance().NextAction(answerNum);
	}

	public void ButtonScriptEntered(int answerNum)
    {
		selectButton_coroutine = SelectScriptButton(0.75f, answerNum);
        StartCoroutine(selectButton_coroutine);
	}
	
	public void ButtonExited()
    {
		StopCoroutine(selectButton_coroutine);
    }

	private IEnumerator SelectAudioButton(float duration)
	{
		yield return new WaitForSeconds(duration);
		InterfaceManager.GetInstance().PlaySound();
	}

	public void ButtonAudioEntered()
    {
		selectButton_coroutine = SelectAudioButton(1.0f);
        StartCoroutine(selectButton_coroutine);
	}

	public void ButtonMenuLevelEntered(string levelName)
    {
		selectButton_coroutine = SelectLevelButton(0.75f, levelName);
        StartCoroutine(selectButton_coroutine);
	}

	private IEnumerator SelectLevelButton(float duration, string levelName)
	{
		// Once this wait ends and StartLevel begins, stopping the stored coroutine no longer
		// cancels the level change.
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(StartLevel(duration, levelName));
	}

	private IEnumerator StartLevel(float duration, string levelName)
	{
		// The fade-in lasts duration seconds, so the scene loads just as the screen turns black,
		// at the start of the 0.5 s hold.
		ColorFadeController.instance.ColorFade(duration, 1.0f, 0.5f, Color.black);
		yield return new WaitForSeconds(duration);
		SceneManager.LoadScene(levelName); 
	}

	public void ButtonMenuGeneral(int id)
	{
		switch(id)
		{
			case 1:
				selectButton_coroutine = SelectExitButton(0.75f);
				StartCoroutine(selectButton_coroutine);
				break;
		}
	}

	private IEnumerator SelectExitButton(float duration)
	{
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(Exit(duration));
	}

	private IEnumerator Exit(float duration)
	{
		ColorFadeController.instance.ColorFade(1, 0.0f, 0.5f, Color.black);
		yield return new WaitForSeconds(duration);
		// Saves the properties before quitting so that language and microphone sensibility
		// persist.
		GameProperties.SaveProperties();
		Application.Quit();
	}

	public void ButtonPlayAudioClip(AudioClip clip, AudioSource source)
    {
		selectButton_coroutine = PlayAudioClip(0.75f, clip, source);
        StartCoroutine(selectButton_coroutine);
	}

	private IEnumerator PlayAudioClip(float duration, AudioClip clip, AudioSource source)
	{
		yield return new WaitForSeconds(duration);
		source.clip = clip;
		source.Play();
	}

}
