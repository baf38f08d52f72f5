/*
 * Moves a boat along its right axis until it passes z -220 and then flags that the ship has
 * arrived. At Start it counts the direct children tagged "Terro". Once health is zero and that
 * count is zero, it lowers the GameManager child count, hides itself and spawns par a single time.
 * This class never lowers myterro itself.
 */
using System;
using GlobalScripts;
using UnityEngine;

public class BoatBehaviour : MonoBehaviour
{
	public GameObject fire;

	public int myterro;

	public float boathealth = 100f;

	private bool expflag;

	private bool expflag1;

	public GameObject par;

	private void Start()
	{
		foreach (Transform item in base.transform)
		{
			if (item.gameObject.tag == "Terro")
			{
				myterro++;
			}
		}
	}

	private void Update()
	{
		if (boathealth < 50f)
		{
			fire.SetActive(true);
		}
		// The boat moves 5 units per second until z reaches -220, then sets the arrival flag on
		// every frame after.
		if (base.transform.position.z < -220f)
		{
			base.transform.position += base.transform.right * Time.deltaTime * 5f;
		}
		else
		{
			GlobalInfo.isShipArrived = true;
		}
		// expflag1 latches, so the teardown block below runs only once.
		if (!expflag1 && boathealth == 0f && myterro == 0)
		{
			expflag = true;
			expflag1 = true;
		}
		if (expflag)
		{
			GameManager.childCount--;
			base.gameObject.SetActive(false);
			UnityEngine.Object.Instantiate(par, base.transform.position, Quaternion.identity);
			expflag = false;
		}
	}

	public void HealthFunc(float damage)
	{
		boathealth -= damage;
		if (boathealth <= 0f)
		{
			boathealth = 0f;
		}
	}
}
