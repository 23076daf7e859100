using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that records the default microphone and stops recording once the player falls silent.
/// </summary>
public class AudioRecord : MonoBehaviour {

    public List<CanvasManager> observers;
	public static AudioRecord instance;
	public MicrophoneIcon microphoneIconScript;
	public MicrophoneWaves microphoneWavesScript;
    public GameObject iconCanvas;

	public float micBaseFadingSpeed = 0.65f;
	public float fadingIncrease = 1.01f;
	private AudioClip voiceRecordTmp;
    private List<AudioClip> voiceRecords = new List<AudioClip>();
    private PoppingObject recordIconPopping;
    private bool recording;
    
	void Update () {}
	
	//Singleton pattern
	void Awake()
	{
		// Only the first instance registers. Later ones log an error and never get
		// recordIconPopping.
		if(instance == null)
		{
			instance = this;
            this.recordIconPopping = this.iconCanvas.GetComponent<PoppingObject>();
		}
		else
		{
			Debug.LogError("An AudioRecord instance already exists");
		}
	}

	public static AudioRecord GetInstance()
	{
		return instance;
	}

	public void StartVoiceRecord(float minRecordTimeSeconds)
	{
		// Must be set before DetectEndRecord starts, because its loop runs only while this is
		// true.
		this.recording = true;
		RecordVoice();
		StartCoroutine(DetectEndRecord(minRecordTimeSeconds));
		this.microphoneWavesScript.SetActive(true);
	}
	
	private void StopRecordVoice()
	{
		this.recording = false;
		Microphone.End(null);
        this.microphoneIconScript.setColorMagnitude(0);
		foreach (CanvasManager canvas in this.observers)
        {
            canvas.EndRecordListener();
        }
		this.microphoneWavesScript.SetActive(false);
	}

	private void RecordVoice()  
	{
		// Null selects the default device. The 30 s clip at 44100 Hz loops, overwriting its oldest
		// samples.
		voiceRecordTmp = Microphone.Start(null, true, 30, 44100);  
	}

	public AudioClip GetVoiceRecord ()
	{
		return voiceRecordTmp;
	}

    public void ValidateLastVoiceRecord()
    {
        this.voiceRecords.Add(this.voiceRecordTmp);
    }

	/***
	* This coroutine detects the end of the voice capture.
	* The detection action depends on the noise level.
	* The end of the recording is detected when the noise is considered to be too low.
	* When the noise is low, it actives a fading effect to the microphone icon.
	* The fading acceleration can vary.
	* If the noise increases during the fading, the fading is desactivated.
	* If the noise stays very low for a while, the recording ends (and the fading reached its end anyway).
	*
	* The fading effect aims to make the recording experience clearer.
	*/
	private IEnumerator DetectEndRecord(float minRecordTimeSeconds)
	{
		// Fading speeds up once twice the minimum time has passed after the minimum time. For
		// example, min 2 s means from 6 s after start.
		float secondsBeforeIncreasingFading = minRecordTimeSeconds * 2;
		float fadingSpeed = this.micBaseFadingSpeed;
		float averageVolume = 0;
		float minVolume = float.PositiveInfinity;
		float maxVolume = 0;
		float micActiveness = 1;
		bool inMinTime = true;
		float startTime = Time.fixedTime;
		int tic = 0;
		this.microphoneIconScript.setColorMagnitude(1);

		while(this.recording)
		{
			float micLoudness = this.MicInputVolume();
			/*
			* In the minimal recording time, the micLoudness gives the first estimations about the level of noise.
			*/
			if(inMinTime)
			{
				tic++;
				averageVolume += micLoudness;
				if(micLoudness < minVolume)
				{
					minVolume = micLoudness;
				}
				if(micLoudness > maxVolume)
				{
					maxVolume = micLoudness;
				}
				if(Time.fixedTime >= startTime+minRecordTimeSeconds)
				{
					inMinTime = false;
					averageVolume /= tic;
				}
			}
			/*
			* When the minimum time record is reached, we can start detecting the end.
			* We wait for the fading effect to end before stopping the recording.
			*/
			else
			{
				// Loudness is scaled by the calibration peak, bounded to 0.3–1 so a quiet room
				// doesn't make every sound count as full. For example, peak 0.1 becomes 0.3, and
				// loudness 0.15 adds 0.5 at sensitivity 1.
				float maxRef = Mathf.Clamp(maxVolume, 0.3f, 1);
				float micRatio = micLoudness/maxRef;
				micActiveness += micRatio*GameProperties.microphoneSensibility;
				micActiveness -= fadingSpeed*Time.deltaTime;
				// Bounded to -1..1. Recording stops at 0 or below.
				micActiveness = Mathf.Clamp(micActiveness, -1, 1);
                this.microphoneIconScript.setColorMagnitude(micActiveness);

				//The fading speed increases after a while
				if(Time.fixedTime >= startTime + minRecordTimeSeconds + secondsBeforeIncreasingFading)
				{
					// Compounds every frame: at 1.01, about ×2.7 after 100 frames.
					fadingSpeed *= fadingIncrease;
				}
				//Stop recording
				if(micActiveness <= 0)
				{
					// Clears recording, so the loop exits after this frame.
					this.StopRecordVoice();
					this.microphoneIconScript.setDisabledColor();
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}

	//No more used, leaved just in case
	private void AdjustRecordVolume()
	{
		float[] tmp = new float[voiceRecordTmp.samples*voiceRecordTmp.channels];
		voiceRecordTmp.GetData(tmp, 0);
		for(int i = 0; i < tmp.Length; i++)
		{
			tmp[i] = tmp[i]*(1+(1-Mathf.Abs(tmp[i])))*2;
		}
		voiceRecordTmp.SetData(tmp, 0);
	}

	/***
	* This method returns the microphone volume at the moment it is called, 
	* considering a certain number of latest samples (here, 128).
	*
	* It detects the highest sample volume within the 128 latest samples.
	*
	* This method gives an approximation of the microphone volume, 
	* but the choice of only considering the latest samples isn't optimal.
	* Indeed, the microphone volume may include the previous words 
	* (pronouced before the current timestep) of the player in the case of a long answer. 
	* So, we (the developers), decided to use a workaround with a fading 
	* at the end of the recording which forces the players to give their answers as quickly as possible.
	*/
	private float MicInputVolume()
	{
		int sampleWindow = 128; //Default sample
		float maxVolume = 0;
		float[] tmpInput = new float[sampleWindow];
		// Reads the 128 samples just before the write position. Returns 0 until that many exist,
		// or right after the buffer wraps.
		int microphonePosition = UnityEngine.Microphone.GetPosition(null) - (sampleWindow+1);
		if (microphonePosition < 0)
		{
			return 0;
		}
		voiceRecordTmp.GetData(tmpInput, microphonePosition);
		for(int i = 0; i < sampleWindow; i++)
		{
			// Squaring keeps values in 0–1 and favours peaks. For example, a sample of 0.5 gives
			// 0.25.
			float currentVolume = tmpInput[i]*tmpInput[i];
			if(maxVolume < currentVolume)
			{
				maxVolume = currentVolume;
			}
		}
		return maxVolume;
	}
    
    public List<AudioClip> GetVoiceRecords()
    {
        return voiceRecords;
    }

    public void IconPopping(float delay)
    {
        // Scales the icon from 0 to full size over 1 s after the delay.
        this.recordIconPopping.Pop(0, 1, 1, delay);
    }

    private void DebugInputs()
    {
        //Disable the record (here, key = A)
        if (Input.GetKeyDown(KeyCode.A) && this.recording)
        {
            Debug.Log("Stop Recording");
            StopRecordVoice();
        }
    }
}
