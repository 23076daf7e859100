/*
 * Holds one item's name in three languages and returns the name for the taught language or the
 * user's language, logging an error and falling back to English for any other language.
 */
using UnityEngine;

public class ItemTranslation : MonoBehaviour {
	public string englishName;
	public string frenchName;
	public string spanishName;

	public string GetItemName(bool translated)
	{
		Language lang = translated ? GameProperties.taughtLanguage : GameProperties.userLanguage;
		switch(lang)
		{
			case Language.ENGLISH:
				return this.englishName;
			case Language.FRENCH:
				return this.frenchName;
			case Language.SPANISH:
				return this.spanishName;
			default:
				Debug.LogError("Unrecognized language.");
				return this.englishName;
		}
	}
}
