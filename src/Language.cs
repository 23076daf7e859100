/// <summary>
/// The languages the game can teach or translate into.
/// </summary>
public enum Language {
	ENGLISH = 0,
	FRENCH = 1,
	SPANISH = 2,
}
