/*
 * Loads saved game properties from PlayerPrefs when this component starts.
 */
using UnityEngine;

public class GamePropertiesInitializer : MonoBehaviour 
{
	void Start () 
	{
		GameProperties.LoadProperties();
	}
}
