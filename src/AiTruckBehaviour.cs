/*
 * Drives a navigation agent around a looping list of waypoints and, once health hits zero,
 * launches the truck body with a random physics push exactly once. Health only falls through
 * HealthFunc, which clamps it at zero so that the exact-zero test in Update can fire, and expflag
 * keeps the launch from repeating.
 */
using System;
using GlobalScripts;
using UnityEngine;

public class AiTruckBehaviour : MonoBehaviour
{
	public GameObject AiTruckbody;

	public float AiTruchhealth = 100f;

	public Transform[] wayPoints;

	private NavMeshAgent nMA;

	private Vector3 currentWaypoint;

	private int currentIndex;

	private bool expflag;

	private void Start()
	{
		nMA = base.transform.GetComponent<NavMeshAgent>();
		// wayPoints must hold at least one entry, because the index starts at 0.
		currentWaypoint = wayPoints[currentIndex].position;
		nMA.destination = currentWaypoint;
	}

	private void Update()
	{
		// Within 4 units the index moves on and wraps, so with 3 waypoints index 2 becomes 3 and
		// then resets to 0.
		if (nMA.remainingDistance < 4f)
		{
			currentIndex++;
			if (currentIndex >= wayPoints.Length)
			{
				currentIndex = 0;
			}
			currentWaypoint = wayPoints[currentIndex].position;
			nMA.destination = currentWaypoint;
		}
		if (AiTruchhealth == 0f && !expflag)
		{
			GlobalInfo.isPeopleshoot = true;
			AiTruckbody.transform.rigidbody.isKinematic = false;
			// The push points up with random sideways parts in -1..1, scaled by 400, and is
			// applied 0–4 units off in x and 0–3 in z, so the body tips and spins.
			AiTruckbody.transform.rigidbody.AddForceAtPosition(new Vector3(UnityEngine.Random.Range(-1f, 1f), 1f, UnityEngine.Random.Range(-1f, 1f)) * 400f, base.transform.position + new Vector3(UnityEngine.Random.Range(0f, 4f), 0f, UnityEngine.Random.Range(0f, 3f)));
			expflag = true;
		}
	}

	public void HealthFunc(float damage)
	{
		AiTruchhealth -= damage;
		// Clamping to exactly zero matters because Update tests health == 0, not <= 0.
		if (AiTruchhealth <= 0f)
		{
			AiTruchhealth = 0f;
		}
	}
}
