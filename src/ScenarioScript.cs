using UnityEngine;

/*
 * This class is launching on the InterfaceManager all the object setted in this scene
 * to start the first level
 */
public abstract class ScenarioScript : MonoBehaviour {

	/// <summary>
	/// Called when a dialog ends or a node has no script.
	/// </summary>
	public abstract void LaunchNext ();

	public abstract void SpeakAnimation (string character, float duration);
}
