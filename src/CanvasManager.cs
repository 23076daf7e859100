/*
 * Shows a dialogue panel and fills its child text fields from a Script, finding the children by
 * name on each call. EndRecordListener is an empty virtual hook for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasManager : MonoBehaviour {

	public GameObject panel;
	public AudioSource audioSource;

	public void ShowPanel(bool show) {
		panel.SetActive (show);
	}

	public void ShowNextButton(bool show){

		// Only direct children named exactly "ScriptButton" are toggled; deeper descendants are
		// not searched.
		for (int i = 0; i < panel.transform.childCount; i++) {
			if (panel.transform.GetChild(i).transform.name == "ScriptButton") {
				panel.transform.GetChild(i).gameObject.SetActive(show);
			}
		}
	}

	public void SetAudioSource(AudioClip audio){
		audioSource.clip = audio;
	}

	//Method in the child
	public virtual void EndRecordListener(){ }

	public void Speak(Script s){
		ShowPanel(true);
		
		for (int i = 0; i < panel.transform.childCount; i++) {
			if (panel.transform.GetChild(i).transform.name == "Text") {
				// Children without a Text component would make this line fail.
				panel.transform.GetChild(i).transform.GetComponent<Text>().text = s.GetText();
			} else if (panel.transform.GetChild(i).transform.name == "Translation") {
				panel.transform.GetChild(i).transform.GetComponent<Text>().text = s.GetTranslation();
			}
		}
	}
}
