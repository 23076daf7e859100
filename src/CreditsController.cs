/*
 * Swaps which of two credits pages is active after a 0.75-second delay; SecondPage and FirstPage
 * start that delay as a coroutine, and ButtonExited cancels it if it has not yet finished.
 */
using UnityEngine;
using System.Collections;
using GameMessages= GameMessages.Proto;

public class CreditsController : MonoBehaviour {

	public GameObject firstPage;
	public GameObject secondPage;
	private static IEnumerator selectButton_coroutine;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	IEnumerator ShowSecondPage(float duration){
		
		yield return new WaitForSeconds(duration);
		
		firstPage.SetActive(false);
		secondPage.SetActive(true);
	}
	
	IEnumerator ShowFirstPage(float duration){
		
		yield return new WaitForSeconds(duration);
		
		firstPage.SetActive(true);
		secondPage.SetActive(false);
	}

	
	public void SecondPage(){
		selectButton_coroutine = ShowSecondPage(0.75f);
		StartCoroutine(selectButton_coroutine);
	}

	public void FirstPage(){
		selectButton_coroutine = ShowFirstPage(0.75f);
		StartCoroutine(selectButton_coroutine);
	}
	
	
	public void ButtonExited(){
		// Stops only the most recently started delay, since each start overwrites the field.
		StopCoroutine(selectButton_coroutine);
	} 
	
}
