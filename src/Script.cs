/*
 * This class is a subpart of scene storing the ui and audio files to correctly pronounce a script
 */
public class Script
{
	// This is the text of the script.
	private string text;
	// This is the text's translation.
	private string translation;
	// This is the name of the sound file
	private string audioFile;
	// This is the name of the person speaking.
	private string speaker;
	
	public string GetText()
	{
		return text;
	}
	
	public void SetText(string text)
	{
		this.text = text;
	}
	
	public string GetTranslation()
	{
		return translation;
	}
	
	public void SetTranslation(string translation)
	{
		this.translation = translation;
	}

	public string GetAudioFile()
	{
		return audioFile;
	}
	
	public void SetAudioFile(string audioFile)
	{
		this.audioFile = audioFile;
	}

	public string GetSpeaker()
	{
		return speaker;
	}
	
	public void SetSpeaker(string speaker)
	{
		this.speaker = speaker;
	}
}
