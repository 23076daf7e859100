/*
 * Spawns wave sprites under this object that grow and change colour. SetActive(true) starts a loop
 * that creates one wave every 1/wavePerSecond seconds, for example every 0.2 seconds at the
 * default 5. Each wave runs its own coroutine that lerps it toward the end size and colour over
 * waveLifeInSeconds, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class MicrophoneWaves : MonoBehaviour {

	public GameObject micWavePrefab;
	public float startWaveSize;
	public Color startWaveColor;
	public float endWaveSize = 20;
	public Color endWaveColor;
	public float wavePerSecond = 5;
	public float waveLifeInSeconds = 1;

	private bool isActive = true;

	// Use this for initialization
	void Start () {
	
	}

	public void SetActive(bool isActive){
		this.isActive = isActive;

		if (isActive) StartCoroutine(WaveController());
	}

	IEnumerator WaveController(){

		// Setting isActive to false stops spawning after the current wait, and waves already
		// spawned still finish their life.
		while (isActive) {

			GameObject wave = Instantiate (micWavePrefab);
			wave.transform.SetParent(transform);
			wave.transform.localPosition = Vector3.zero;
			wave.transform.localRotation = transform.localRotation;

			StartCoroutine(WaveLife(wave));

			yield return new WaitForSeconds(1/wavePerSecond);
		}

	}

	IEnumerator WaveLife(GameObject wave){

		// Real time is unaffected by Time.timeScale, so waves keep animating while the game is
		// paused.
		float startTime = Time.realtimeSinceStartup;
		float elapsedTime = 0;

		while (elapsedTime < waveLifeInSeconds) {

			elapsedTime = Time.realtimeSinceStartup - startTime;
			// With 0.5 seconds elapsed of a 1 second life, the scale is midway between
			// startWaveSize and endWaveSize.
			var scale = Mathf.Lerp(startWaveSize, endWaveSize, elapsedTime/waveLifeInSeconds);
			wave.transform.localScale = new Vector3(scale, scale, scale); 

			wave.GetComponent<SpriteRenderer>().color = Color.Lerp(startWaveColor, endWaveColor, elapsedTime/waveLifeInSeconds);

			yield return new WaitForFixedUpdate ();
		}
		Destroy (wave);
	}
}
