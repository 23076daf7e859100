using UnityEngine;

public class GameProperties {
	//Userlanguage
	public static Language userLanguage;

	//Taught language
	public static Language taughtLanguage = Language.FRENCH;

	//Microphone sensibility
	public static float microphoneSensibility = 1;
	public static readonly float minMicrophoneSensibility = 0;
	public static readonly float maxMicrophoneSensibility = 3;

	public static void SaveProperties()
	{
		// Marker key: GetInt returns 0 for a missing key, which is how LoadProperties detects that
		// nothing has been saved.
		PlayerPrefs.SetInt("PlayerPrefsExist", 1);
		PlayerPrefs.SetInt("userLanguage",(int)userLanguage);
		PlayerPrefs.SetFloat("microphoneSensibility", microphoneSensibility);
	}

	public static void LoadProperties()
	{
		// If PlayerPrefsExist is 0 at the beggining, indicates we need to save the game properties (start of the game).
		if(PlayerPrefs.GetInt("PlayerPrefsExist") == 0)
		{
			// Nothing saved yet, so the static defaults stay.
			return;
		}
		GameProperties.userLanguage = (Language)PlayerPrefs.GetInt("userLanguage");
		GameProperties.microphoneSensibility = PlayerPrefs.GetFloat("microphoneSensibility");
	}
}
