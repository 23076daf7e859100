using UnityEngine;
using System.Collections;
using GameMessages= GameMessages.Proto;

public class EndLevel : MonoBehaviour {

	private IEnumerator selectButton_coroutine;
	public bool hideOnStart = true;
	// Use this for initialization
	void Start () {
		
		if(hideOnStart)
				Hide();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ButtonExited(){
		StopCoroutine(selectButton_coroutine);
	}

	IEnumerator SelectRecapButton(float duration){
		yield return new WaitForSeconds(duration);
		InterfaceManager.GetInstance().RecapScreen();
	}
	

	public void ButtonRecapEntered(){
		selectButton_coroutine = SelectRecapButton(0.75f);
		StartCoroutine(selectButton_coroutine);
	}

	IEnumerator Exit(float duration){
		ColorFadeController.instance.ColorFade(1.0f, 0.0f, 0.5f, Color.black);
		yield return new WaitForSeconds(duration);
		GameProperties.SaveProperties();

#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
	}

	IEnumerator SelectQuitButton(float duration){
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(Exit(duration));
	}
	
	public void ButtonQuitEntered(){
		selectButton_coroutine = SelectQuitButton(0.75f);
		StartCoroutine(selectButton_coroutine);
	}
	
}
