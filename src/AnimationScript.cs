using UnityEngine;

/// <summary>
/// Empty behaviour: both message methods have no body.
/// </summary>
public class AnimationScript : MonoBehaviour {

	// Use this for initialization
	void Start () { }
	
	// Update is called once per frame
	void Update () {
	
	}
}
