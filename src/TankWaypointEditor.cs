using UnityEngine;
using System.Collections.Generic;

using GlobalScripts;


public class TankWaypointEditor : MonoBehaviour {

	private List<Vector3> wayPoints = new List<Vector3>();
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Draws a blue sphere of radius 1 at each direct child in the Scene view.
	/// </summary>
	void OnDrawGizmos()
	{
		 foreach(Transform child in  transform)
		{
			wayPoints.Add(child.position);
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(child.position, 1f);
		}
	}
}
