/*
 * Moves a slider from ChangeValueButton until ButtonExited, showing its rounded value followed by
 * " ans". On each fixed update it adds speed times frame time to the value, and from the twelfth
 * step on it grows the speed's magnitude by 0.1, so the slider speeds up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour {
	
	//Slider component
	public Slider slider;
	public Text displayedText;

	private static IEnumerator selectButton_coroutine;

	//Buttons

		
	public void ChangeValueButton(float speed){
		selectButton_coroutine = ChangeValue (speed, 0);
		StartCoroutine (selectButton_coroutine);
	}
	
	IEnumerator ChangeValue(float speed, float selectDuration){
		yield return new WaitForSeconds (selectDuration);
		int timer = 0;
		
		while (true) {
			slider.value += speed * Time.deltaTime;

			if(timer > 10){
				if(speed > 0){
					speed += 0.1f;
				}
				else{
					speed -= 0.1f;
				}
			}
			timer++;
			
			UpdateText();

			yield return new WaitForFixedUpdate();
			
		}
	}
	
	public void ButtonExited(){
		StopCoroutine (selectButton_coroutine);
	}

	private void UpdateText(){
		displayedText.text = "" + Mathf.Round (slider.value) + " ans";
	}
}
