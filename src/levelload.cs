using UnityEngine;

/// <summary>
/// Loads the "City Test scaled" scene as soon as this object starts.
/// </summary>
public class levelload : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel("City Test scaled");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
