/*
 * Moves a truck around a loop of waypoints with a NavMeshAgent. Once its health reaches zero, it
 * stops the truck, plays the crash animation and enables AutoDestruct.
 */
using UnityEngine;

public class TruckBehaviour : MonoBehaviour
{

public float Truchhealth = 100;

public Transform[] wayPoints;
	
	private NavMeshAgent nMA;
	
	private Vector3 currentWaypoint;
	private int currentIndex;
	private bool expflag = false;
	private bool expflag1 = false;
	void Start ()
	{
		nMA = transform.GetComponent<NavMeshAgent>();
		// Needs at least one waypoint; currentIndex starts at 0.
		currentWaypoint = wayPoints[currentIndex].position;
		nMA.destination = currentWaypoint;
	}
	
	void Update ()
	{
		// Move on to the next waypoint once within 4 units of the current one.
		if (nMA.remainingDistance < 4.0f)
		{
			currentIndex++;
			if (currentIndex >= wayPoints.Length)
			{
				currentIndex = 0;
			}
			currentWaypoint = wayPoints[currentIndex].position;
			nMA.destination = currentWaypoint;
		}
		if (expflag1 == false && Truchhealth == 0)
		{
			expflag = true;
			nMA.speed = 0;
			animation.CrossFade("crash");
			transform.GetComponent<AutoDestruct>().enabled =true;
			expflag1 = true;
		}
		// The block above raises expflag only once, so GameManager.childCount drops once per
		// truck.
		if (expflag == true)
		{

			GameManager.childCount --;
			expflag = false;
		}
	}
	
	public void HealthFunc(float damage)
	{
		Truchhealth -= damage;
		if(Truchhealth <= 0)
		{
			Truchhealth = 0;
		}
	}

}
