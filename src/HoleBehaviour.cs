using UnityEngine;

public class HoleBehaviour : MonoBehaviour {
	private GameObject mainplayer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps this facing the camera. Once it is within 70 units it deactivates itself, and
		// since Update no longer runs it stays hidden.
		transform.LookAt (Camera.main.transform, Vector3.up);
		if (Vector3.Distance (transform.position, Camera.main.transform.position) <= 70) {
			gameObject.SetActive(false);
		}
	}
}
