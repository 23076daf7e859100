/*
 * Handles the recording panel's buttons for the answer being recorded: play the model audio,
 * replay the last recording, record again, or save. Each Entered handler starts a 0.75 second
 * coroutine, kept in selectButton_coroutine so that ButtonExited can cancel it. SetAnswerNum must
 * run first, since the model audio is looked up by that index.
 */
using UnityEngine;
using System.Collections;

public class RecordPanelManager : MonoBehaviour {

	private IEnumerator selectButton_coroutine;
	public PlayerCanvasManager playerCanvas;
	/// <summary>
	/// Index into the current node's answers, set by LaunchRecordingPanel.
	/// </summary>
	private int answerNum;
	
	/**
	 * Set the given answer num
	 */
	public void SetAnswerNum(int answerNum){
		this.answerNum = answerNum;
	}
	
	/**
	 * BUTTONS
	 */
	public void ButtonExited(){
		StopCoroutine (selectButton_coroutine);
	}

	/**
	 * SELECT BUTTONS
	 */
	public void ButtonPlayNativeEntered(){
		selectButton_coroutine = SelectPlayNativeButton(0.75f);
		StartCoroutine (selectButton_coroutine);
	}
	
	IEnumerator SelectPlayNativeButton(float duration){
		yield return new WaitForSeconds (duration);
		Answer a = InterfaceManager.GetInstance ().GetShowedAnswer (answerNum);
		string filePath = "Audio/Player/" + a.GetAudioFile (); 
		AudioClip audio = Resources.Load<AudioClip> (filePath);
		// Playback goes through the player canvas, so the clip is assigned before PlayPlayerSound.
		InterfaceManager.GetInstance ().SetAudioSource (audio, "Player");
		InterfaceManager.GetInstance ().PlayPlayerSound ();
	}

	
	public void ButtonPlayRecordEntered(){
		selectButton_coroutine = SelectPlayRecordButton(0.75f);
		StartCoroutine (selectButton_coroutine);
	}
	
	IEnumerator SelectPlayRecordButton(float duration){
		yield return new WaitForSeconds (duration);
		AudioClip ac = AudioRecord.GetInstance().GetVoiceRecord ();
		InterfaceManager.GetInstance ().SetAudioSource (ac, "Player");
		InterfaceManager.GetInstance ().PlayPlayerSound ();
	}

	
	public void ButtonRecordAgainEntered(){
		selectButton_coroutine = SelectRecordAgainButton(0.75f);
		StartCoroutine (selectButton_coroutine);
	}
	
	IEnumerator SelectRecordAgainButton(float duration){
		yield return new WaitForSeconds (duration);
		AudioRecord.GetInstance().StartVoiceRecord (2);
		// Buttons stay hidden during the new recording until SetBettonsActive(true) runs.
		SetBettonsActive (false);
	}
	
	public void ButtonSaveEntered(){
		selectButton_coroutine = SelectSaveButton(0.75f);
		StartCoroutine (selectButton_coroutine);
	}
	
	IEnumerator SelectSaveButton(float duration){
		yield return new WaitForSeconds (duration);
		AudioRecord.GetInstance ().ValidateLastVoiceRecord ();
		// The record is validated before SaveRecordCallback moves the dialog on.
		InterfaceManager.GetInstance ().SaveRecordCallback ();
		playerCanvas.ShowRecordingPanel (false);
	}

	public void SetBettonsActive(bool isActive){
		// Only the four named buttons are toggled; other children are left unchanged.
		for(int i = 0 ; i < this.transform.childCount ; i++){
			if(this.transform.GetChild(i).transform.name == "ListeningButton"){
				this.transform.GetChild(i).gameObject.SetActive(isActive);
			}
			else if(this.transform.GetChild(i).transform.name == "RecordButton"){
				this.transform.GetChild(i).gameObject.SetActive(isActive);
			}
			else if(this.transform.GetChild(i).transform.name == "ValidateButton"){
				this.transform.GetChild(i).gameObject.SetActive(isActive);
			}
			else if(this.transform.GetChild(i).transform.name == "ModeleButton"){
				this.transform.GetChild(i).gameObject.SetActive(isActive);
			}
		}
	}
}
