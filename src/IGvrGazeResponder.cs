/// <summary>
/// Callbacks an object implements to react to gaze entering, exiting or triggering.
/// </summary>
public interface IGvrGazeResponder {
	void OnGazeEnter();

	void OnGazeExit();

	void OnGazeTrigger();
}
