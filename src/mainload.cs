using UnityEngine;

/// <summary>
/// Loads "MainScene" on start. That scene must be in the build settings.
/// </summary>
public class mainload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel("MainScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
