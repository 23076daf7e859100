/*
 * Builds and pages a recap list pairing each answer the player chose with the player's own
 * recording. BuildEntries replays every launched dialog from its start along the stored answer
 * indices, turning each step into a RecapEntryData. It then activates the screen and shows page
 * zero. A page holds as many entries as recapLinesContainer has child lines, and BuildPage fills
 * those lines and sets the paging buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/*
 * This class is storing all the data needed to build a line on the Recap Screen
 */
public class RecapEntryData {
	public string text_user;
	public AudioClip clip_user; 
	public string text_taught;
	public AudioClip clip_native; 
}

public class RecapScreen : MonoBehaviour {

	public ButtonEvent btnEvent;
	public GameObject recapLinesContainer;
	public AudioSource audioEmitter;
	
	/// <summary>
	/// Entries per page, equal to the number of line objects found in Start.
	/// </summary>
	private int nbPrintedLines;
	private List<Transform> uiLines;
	private List<RecapEntryData> entryDatas;
	/// <summary>
	/// Index in entryDatas of the entry shown on the first line.
	/// </summary>
	private int currentFirstEntryIndex;

	private IEnumerator selectButton_coroutine;

	// Use this for initialization
	void Start () {
		nbPrintedLines = recapLinesContainer.transform.childCount;

		entryDatas = new List<RecapEntryData> ();

		uiLines = new List<Transform> ();
		for (int i = 0; i < nbPrintedLines; i++) {
			uiLines.Add (recapLinesContainer.transform.GetChild (i));
		}

		// Hidden until BuildEntries shows it; that method needs the lists created here.
		this.gameObject.SetActive (false);
	}

	/**
	 * Buttons
	 */
	public void ButtonPageNext(){
		selectButton_coroutine = ButtonPageNextCoroutine(0.5f, false);
		StartCoroutine(selectButton_coroutine);
	}
	
	public void ButtonPagePrevious(){
		selectButton_coroutine = ButtonPageNextCoroutine(0.5f, true);
		StartCoroutine(selectButton_coroutine);
	}
	
	public void ButtonExited(){
		StopCoroutine (selectButton_coroutine);
	}

	IEnumerator ButtonPageNextCoroutine(float duration, bool previousPage){
		yield return new WaitForSeconds(duration);
		// A page move happens only if the target page starts inside the list. Example with 4 lines
		// and 9 entries: from 4, next goes to 8; from 8, nothing happens.
		if (previousPage && currentFirstEntryIndex - nbPrintedLines >= 0) {
			Debug.Log ("Page Previous");
			BuildPage(currentFirstEntryIndex - nbPrintedLines);
		}
		else if(!previousPage && currentFirstEntryIndex + nbPrintedLines < entryDatas.Count){
			Debug.Log ("Page next");
			BuildPage(currentFirstEntryIndex + nbPrintedLines);
		}
	}



	/**
	 * SELECT BUTTONS
	 */
	// Buttons Script
	
	public void ButtonHearNativeSound(int indexButton){
		// The slot is offset by the page start, so slot 2 on a page starting at 4 plays entry 6.
		selectButton_coroutine = ButtonHearNativeSoundCoroutine(0.75f, indexButton+currentFirstEntryIndex);
		StartCoroutine(selectButton_coroutine);
	}

	public void ButtonHearUserSound(int indexButton){
		selectButton_coroutine = ButtonHearUserSoundCoroutine(0.75f, indexButton+currentFirstEntryIndex);
		StartCoroutine(selectButton_coroutine);
	}
	
	IEnumerator ButtonHearNativeSoundCoroutine(float duration, int index){
		yield return new WaitForSeconds (duration);
		audioEmitter.clip = entryDatas [index].clip_native;
		audioEmitter.Play ();

	}
	
	IEnumerator ButtonHearUserSoundCoroutine(float duration, int index){
		yield return new WaitForSeconds (duration);
		audioEmitter.clip = entryDatas [index].clip_user;
		audioEmitter.Play ();

	}

	/**
	 * This function build all the recapEntryDatas
	 */
	public void BuildEntries(Dictionary<string, List<int>> answersNum, List<Dialog> recapDialogs){
		Node n;
		int i = 0;

		foreach (Dialog d in recapDialogs) {
			// Resets to the Start node so the stored indices can be followed again from the
			// beginning.
			d.InitCurrentNode ();
			n = d.GetCurrentNode ();
			// Every recorded dialog needs an entry under its id, or the lookup throws.
			List<int> answersList = answersNum[d.GetId ()];
			for(int j = 0 ; j < answersList.Count ; j++){
				RecapEntryData entryData = new RecapEntryData ();
				// Each index is read against the node reached by the previous index.
				Answer a= n.GetAnswer (answersList[j]);
				entryData.text_taught = a.GetText ();
				entryData.text_user = a.GetTranslation ();
				entryData.clip_native = Resources.Load<AudioClip> ("Audio/Player/" + a.GetAudioFile ());
				// Voice records are consumed in one running order across all dialogs and matched
				// to answers by position.
				entryData.clip_user = AudioRecord.GetInstance ().GetVoiceRecords () [i++];
				
				// Advances along the chosen answer; at End this yields an empty node.
				n = d.GetNextNode (answersList[j]);
				entryDatas.Add (entryData);
			}
		}

		this.gameObject.SetActive (true);
		this.BuildPage (0);
	}

	public void BuildPage(int firstEntryIndex){
		this.currentFirstEntryIndex = firstEntryIndex;
		int j = firstEntryIndex;
		bool endOfPage = false;

		foreach (Transform t in uiLines) {
				
			// Once j passes the last entry, this line and every later line are hidden.
			if (j > entryDatas.Count-1){
				endOfPage = true;
			}
				
			if(!endOfPage){
				t.Find("TextTaught").GetComponent<Text>().text = entryDatas[j].text_taught;
				t.Find("TextTranslated").GetComponent<Text>().text = entryDatas[j].text_user;
				t.gameObject.SetActive(true);
			}
			else{
				t.gameObject.SetActive(false);
			}
			j++;
		}

		if (currentFirstEntryIndex == 0) {
			transform.GetChild (0).Find ("ButtonPrevious").GetComponent<Button> ().interactable = false;
		}
		else {
			transform.GetChild (0).Find ("ButtonPrevious").GetComponent<Button> ().interactable = true;
		}

		Debug.Log ("ButtonNext caca " + currentFirstEntryIndex + nbPrintedLines );

		// Example: 4 lines, 8 entries and a page start of 4 give 8 >= 8, so Next is disabled.
		if (currentFirstEntryIndex + nbPrintedLines >= entryDatas.Count) {
			transform.GetChild (0).Find ("ButtonNext").GetComponent<Button> ().interactable = false;
		}
		else {
			transform.GetChild (0).Find ("ButtonNext").GetComponent<Button> ().interactable = true;
		}
	}
}
