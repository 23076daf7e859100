/*
 * The actions the interface can take next.
 */
public enum GameAction {
	SHOW_SCRIPT = 0,
	SHOW_ANSWER = 1,
	ANIMATE = 2,
	END_GAME = 3,
	RECORDING = 4,
}
