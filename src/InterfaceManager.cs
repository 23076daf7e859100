/*
 * Drives a dialog through the scene UI. LaunchDialog shows the first script, and each later
 * NextAction call acts on the step stored in next: it writes the next script, shows the player's
 * answers or opens the recording panel, then sets the following step. Each chosen answer index is
 * kept per dialog id, and each launched dialog is kept in launch order, for RecapScreen to read.
 * Other components reach the object set by the first Awake through GetInstance.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterfaceManager : MonoBehaviour {

	public static InterfaceManager instance;

	public ScenarioScript script;

	public List<Character> characters;

	public PlayerCanvasManager playerCanvas;

	public EndLevel endLevel;

	public RecapScreen recapScreen;

	public Dictionary<string, int> map;
	private List<Dialog> recapDialogs;
	private int currentDialog;
	private Dialog d;
	/// <summary>
	/// The step the following NextAction call takes.
	/// </summary>
	private GameAction next;
	/// <summary>
	/// Chosen answer indices per dialog id, in the order they were chosen.
	/// </summary>
	private Dictionary<string, List<int>> answersNum;

	public static InterfaceManager GetInstance () {
		return instance;
	}

	// Use this for initialization
	void Awake () {
		if (instance == null) {
			instance = this;
		}
		answersNum = new Dictionary<string, List<int>> ();
		recapDialogs = new List<Dialog> ();
	}

	public Answer GetShowedAnswer(int answerNum){
		return d.GetCurrentNode ().GetAnswer (answerNum);
	}


	/**
	 * This function is used to make the the next action after saving a voice record.
	 */
	public void SaveRecordCallback(){
		// Resends the answer most recently added for the current dialog; a missing or empty list
		// throws.
		int i = answersNum [d.GetId ()].Count;
		NextAction(answersNum [d.GetId ()] [i-1]);
	}

	public void AddAnswerNum(int answerNum){
		if (!answersNum.ContainsKey (d.GetId ())) {
			answersNum.Add (d.GetId (), new List<int> ());
		}
		answersNum [d.GetId ()].Add (answerNum);
	}

	/**
	 * Next action to call
	 */
	public void NextAction(int answerNum){
		// A dialog that has reached End wins over any stored step, so LaunchNextScript hands
		// control to script.LaunchNext.
		if(next == GameAction.SHOW_SCRIPT || d.IsEnd()){
			LaunchNextScript (answerNum);
		}
		else if (next == GameAction.SHOW_ANSWER) {
			ShowAnswers ();
		} else if (next == GameAction.RECORDING) {
			playerCanvas.LaunchRecordingPanel (answerNum);
			// After recording, the save callback's call moves on along the chosen answer.
			next = GameAction.SHOW_SCRIPT;
		}
	}
	
	/**
	 * Play sound from character in d currentNode
	 */
	public void PlaySound(){
		foreach (Character c in characters) {
			if (c.GetName () == d.GetCurrentNode ().GetCurrentScript ().GetSpeaker ()) {
				AudioSource a = c.GetCanvasManager().audioSource;
				a.Play();
				script.SpeakAnimation(c.GetName(), a.clip.length);
			}
		}
	}

	public void PlayPlayerSound(){
		AudioSource a = playerCanvas.GetComponent<AudioSource> ();
		a.Play ();
	}

	public void SetAudioSource(AudioClip audio, string speaker){
		// The literal name "Player" routes to the player canvas; any other name sets every
		// character with that name.
		if (speaker == "Player") {
			playerCanvas.SetAudioSource (audio);
		}
		else {
			foreach (Character c in characters) {
				if(c.GetName() == speaker) {
					c.GetCanvasManager().SetAudioSource(audio);
				}
			}
		}
	}

	/**
	 * This function launch next script depending on the next action next value.
	 */
	public void LaunchNextScript(int answerNum){
		if (d.IsEnd()) {
			script.LaunchNext ();

			return;
		}

		Node n;
		Script s;

		// Scripts left in the current node come first; only after the last one does the answer
		// index pick the next node.
		if (d.GetCurrentNode ().HasNext ()) {
			n = d.GetCurrentNode ();
			s = n.NextScript ();
		} else {
			n = d.GetNextNode (answerNum);
			s = n.GetCurrentScript ();
		}


		// A null script, such as from the empty node Dialog returns at End, hands control to
		// script.LaunchNext.
		if (s != null) {
			WriteScript (s);
		} else {
			script.LaunchNext();
			return;
		}

		// Example: a three-script node gives SHOW_SCRIPT after scripts 0 and 1, then SHOW_ANSWER
		// after script 2.
		if (n.HasNext ()) {
			next = GameAction.SHOW_SCRIPT;

		} else {
			next = GameAction.SHOW_ANSWER;
		}
	} 

	/*
	 * Show the answers on playerCanvas
	 */
	public void ShowAnswers(){
		Script s = d.GetCurrentNode ().GetCurrentScript ();
		foreach (Character c in characters) {
			if (c.IsNamed(s.GetSpeaker())) {
				c.GetCanvasManager().ShowPanel(false);
			}
		}

		playerCanvas.ShowPanel(true);
		List<Answer> answers = d.GetCurrentNode().GetAnswers();
		playerCanvas.LaunchAnswersPanel(answers);

		// The next NextAction call, made when an answer is selected, opens the recording panel.
		next = GameAction.RECORDING;
	}

	/*
	 * Show the given script on the appropriate character's ui
	 */
	public void WriteScript(Script s){
		foreach (Character c in characters) {
			if (c.IsNamed(s.GetSpeaker())) {
				string filePath = "Audio/" + s.GetSpeaker () + "/" + s.GetAudioFile ();
				AudioClip ac = Resources.Load<AudioClip> (filePath);
				c.GetCanvasManager ().SetAudioSource (ac);
			}
		}
		// Must follow the clip assignment above, because PlaySound plays whatever clip the
		// speaker's canvas holds.
		PlaySound ();
		playerCanvas.ShowPanel (false);
		foreach (Character c in characters) {
			if (c.IsNamed(s.GetSpeaker())) {
				c.GetCanvasManager().ShowNextButton(true);
				c.GetCanvasManager().Speak(s);
			}
			else {
				c.GetCanvasManager ().ShowPanel (false);
			}
		}
	}


	/**
	 * Launch a dialog for this level.
	 */
	public void LaunchDialog(Dialog dialog){
		d = dialog;
		recapDialogs.Add (dialog);
		Node n = d.GetCurrentNode ();

		Script s = n.GetCurrentScript ();
		WriteScript (s);

		// The node is at its first script here, so a single script means the player answers next.
		if (n.GetScripts ().Count > 1) {
			next = GameAction.SHOW_SCRIPT;
		} else {
			next = GameAction.SHOW_ANSWER;
		}
	}

	public void RecapScreen(){
		endLevel.Hide ();
		recapScreen.BuildEntries(answersNum, recapDialogs);
	}

	/**
	 * End the current level.
	 */
	public void EndLevel(){
		endLevel.Show ();
	}

	/**
	 * Hide all the panels.
	 */
	public void HideAllPanels(){
		playerCanvas.ShowPanel (false);
		foreach(Character c in characters){
			c.GetCanvasManager ().ShowPanel (false);
		}
	}
}
