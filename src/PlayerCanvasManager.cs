/*
 * Runs the player's side of a dialog: a paged answer panel showing three answers at a time, and a
 * recording panel for the chosen answer. The Entered handlers start a coroutine that acts only
 * after a delay, and exit handlers stop it through the shared selectButton_coroutine field.
 * Selecting an answer turns the on-page slot into an index into answersList (slot plus three times
 * answersIndex). That index is reported to InterfaceManager, which calls back into
 * LaunchRecordingPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayerCanvasManager : CanvasManager {

	
	private Button buttonScriptPrefab;
	private Button buttonAudioPrefab;

	public ButtonEvent btnEvent; 

	public GameObject recordingPanel;
	/// <summary>
	/// The page of answers shown; slot j on page p is answer j + 3 * p.
	/// </summary>
	private int answersIndex;
	private List<Answer> answersList;

	public RecordPanelManager recordPanelManager;

	/// <summary>
	/// Only the last started delayed action is tracked, so an exit stops that one alone.
	/// </summary>
	private IEnumerator selectButton_coroutine;

	// Use this for initialization
	void Start () {
		ShowRecordingPanel (false);
		// Caches the record panel manager that SetBettonsActive uses.
		recordPanelManager = recordingPanel.GetComponent<RecordPanelManager>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Re-enables the record panel buttons that LaunchRecordingPanel hid.
	/// </summary>
	public override void EndRecordListener() {
		SetBettonsActive (true);
	}

	/**
	 * SELECT BUTTONS
	 */
	// Buttons Script

	IEnumerator SelectAnswerScriptButton(float duration, int answerNum){
		yield return new WaitForSeconds (duration);
		// Example: slot 1 on page 2 gives 1 + 3 * 2 = 7. The index is stored before NextAction so
		// the save callback can resend it.
		InterfaceManager.GetInstance ().AddAnswerNum (answerNum + 3 * answersIndex);
		InterfaceManager.GetInstance ().NextAction (answerNum + 3 * answersIndex);
	}

	public void AnswerButtonScriptEntered(int answerNum){
		selectButton_coroutine = SelectAnswerScriptButton (0.75f, answerNum);
		StartCoroutine (selectButton_coroutine);
	}

	public void AnswerButtonExited(){
		// Leaving a button before its 0.75 second delay cancels the selection.
		StopCoroutine (selectButton_coroutine);
	}

	// Buttons Audio
	

	public void AnswerButtonAudioEntered(int answerNum){
		// The hovered answer's clip is loaded and assigned at once; only playback waits for the
		// delay.
		Answer a = InterfaceManager.GetInstance ().GetShowedAnswer (answerNum + 3 * answersIndex);
		string filePath = "Audio/Player/" + a.GetAudioFile ();
		AudioClip ac = Resources.Load<AudioClip> (filePath);
		InterfaceManager.GetInstance ().SetAudioSource (ac, "Player");
		selectButton_coroutine = SelectAnswerAudioButton(0.75f);
		StartCoroutine (selectButton_coroutine);
	}
	
	IEnumerator SelectAnswerAudioButton(float duration){
		yield return new WaitForSeconds (duration);
		InterfaceManager.GetInstance ().PlayPlayerSound ();
	}

	IEnumerator SelectNextAnswerButton(float duration){
		yield return new WaitForSeconds (duration);
		// Wraps to the first page when the next one would start past the list. Example with 7
		// answers: on page 2, (2+1)*3 = 9 >= 7, so it goes back to 0.
		if ((answersIndex+1) * 3 >= answersList.Count) {
			answersIndex = 0;
		} else {
			answersIndex++;
		}
		WriteAnswersLines ();
	}

	IEnumerator SelectPrevAnswerButton(float duration){
		yield return new WaitForSeconds (duration);
		if (answersIndex == 0) {
			// Wraps to the last page. With 7 answers, (7-1)/3 = 2, which is the page holding
			// answer 6.
			answersIndex = (answersList.Count-1) / 3;
		} else {
			answersIndex--;
		}
		WriteAnswersLines ();
	}

	public void ShowNextAnswers(){
		selectButton_coroutine = SelectNextAnswerButton (0.75f);
		StartCoroutine (selectButton_coroutine);
	}

	public void ShowPrevAnswers(){
		selectButton_coroutine = SelectPrevAnswerButton (0.75f);
		StartCoroutine (selectButton_coroutine);
	}
	/**
	 * Show the the next action after a voice record.
	 */
	public void SendNextAction(int answerNum){
		// Forwards to InterfaceManager without recording the answer index.
		InterfaceManager.GetInstance ().NextAction (answerNum);
	}
	/**
	 * This function set fill the given GameObject.
	 */
	public void SetAnswer(Answer a, GameObject container){
		container.SetActive(true);
		for(int i = 0 ; i < container.transform.childCount ; i++){
			// Only children named Text and Translation are filled; other children are left as they
			// are.
			if(container.transform.GetChild(i).transform.name == "Text")
				container.transform.GetChild(i).transform.GetComponent<Text>().text = a.GetDisplayedText();
			if(container.transform.GetChild(i).transform.name == "Translation")
				container.transform.GetChild(i).transform.GetComponent<Text>().text = a.GetDisplayedTranslation();
		}
	}
	/**
	 * This function hides the given GameObject.
	 */
	public void HideAnswer(GameObject container){
		container.SetActive (false);
	}

	/**
	 * Show the recording panel and record for given amount of time.
	 */
	public void LaunchRecordingPanel(int answerNum){
		ShowRecordingPanel (true);
		// Hides the answer panel so only the recording panel shows.
		panel.SetActive (false);
		RecordPanelManager rpm = (RecordPanelManager)recordingPanel.GetComponent (typeof(RecordPanelManager));
		rpm.SetAnswerNum (answerNum);
		Answer a = InterfaceManager.GetInstance ().GetShowedAnswer (answerNum);
		ShowSelectedAnswer (a);
		// Recording starts after a two second wait, and the buttons stay hidden until they are
		// enabled again.
		StartCoroutine (RecordPanelStartRecord ());

		AudioRecord.GetInstance().IconPopping (0.5f);
		SetBettonsActive (false);
	}

	public void SetBettonsActive(bool isActive){
		recordPanelManager.SetBettonsActive (isActive);
	}

	IEnumerator RecordPanelStartRecord(){
		yield return new WaitForSeconds(2.0f);
		AudioRecord.GetInstance ().StartVoiceRecord (3);
	}

	/*
	 * Write the lines possibilities
	 */
	public void WriteAnswersLines(){
		GameObject answersGo = null;
		// Uses the first child named Answers; its first three children are the answer slots.
		for(int i = 0 ; i < panel.transform.childCount ; i++){
			if(panel.transform.GetChild(i).transform.name == "Answers"){
				answersGo = panel.transform.GetChild(i).gameObject;
				break;
			}
		}
		int j = 0;
		// Fills slots while the page and the list both have answers left. Example with 7 answers
		// on page 2: only j = 0 is filled, showing answer 6.
		for(; j + 3*answersIndex < answersList.Count && j < 3 ; j++){
			SetAnswer(answersList[j + 3*answersIndex], answersGo.transform.GetChild(j).gameObject);
		}
		// Slots left over on a short page are hidden rather than cleared.
		for(; j < 3 ; j++){
			HideAnswer(answersGo.transform.GetChild(j).gameObject);
		}
	}

	/*
	 * Show the possibilities of phrases for the player.
	 */
	public void LaunchAnswersPanel(List<Answer> answers){
		answersList = answers;
		answersIndex = 0;

		ShowRecordingPanel (false);
		ShowPanel (true);

		// Three or fewer answers fit on one page, so both paging buttons are disabled; otherwise
		// both are enabled.
		if (answers.Count <= 3) {
			for(int i = 0 ; i < panel.transform.childCount ; i++) {
				if(panel.transform.GetChild(i).transform.name == "PrevButton") {
					panel.transform.GetChild(i).transform.GetComponent<Button>().interactable = false;
				}
				
				if(panel.transform.GetChild(i).transform.name == "NextButton") {
					panel.transform.GetChild(i).transform.GetComponent<Button>().interactable = false;
				}
			}
		}

		else {
			for(int i = 0 ; i < panel.transform.childCount ; i++) {
				if(panel.transform.GetChild(i).transform.name == "PrevButton") {
					panel.transform.GetChild(i).transform.GetComponent<Button>().interactable = true;
				}
				
				if(panel.transform.GetChild(i).transform.name == "NextButton") {
					panel.transform.GetChild(i).transform.GetComponent<Button>().interactable = true;
				}
			}
		}
		
		

		WriteAnswersLines ();
	}

	/*
	 * Show the selected text on the record panel
	 */
	public void ShowSelectedAnswer(Answer a){
		for(int i = 0 ; i < recordingPanel.transform.childCount ; i++){
			if(recordingPanel.transform.GetChild(i).transform.name == "Text"){
				// Shows the full text and translation, not the displayed versions used on the
				// answer buttons.
				recordingPanel.transform.GetChild(i).transform.GetComponent<Text>().text = a.GetText();
			}
			else if(recordingPanel.transform.GetChild(i).transform.name == "Translation"){
				recordingPanel.transform.GetChild(i).transform.GetComponent<Text>().text = a.GetTranslation();
			}
		}
	}



	/**
	 * Show or hide the recording panel.
	 */
	public void ShowRecordingPanel(bool show){
		recordingPanel.SetActive (show);
	}
}
