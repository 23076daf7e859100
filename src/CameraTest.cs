using UnityEngine;

public class CameraTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// rotation is a quaternion, so y is a component, not degrees.
		Debug.Log("Rotation y camera test " + transform.rotation.y);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
