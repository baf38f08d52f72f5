using System;
using UnityEngine;

public class AntiHeliBullet1 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		 // Velocity is already per second, so the speed is 50 units per second at any frame rate.
		 base.rigidbody.velocity = base.transform.forward * 50f;
	}

	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "MyHelicopter")
		{
			col.gameObject.transform.GetComponent<PlayerControl>().myHeliHealth -= 0.005f;
			UnityEngine.Object.Instantiate(this.spark, base.transform.position, Quaternion.identity);
		}
		// Runs on every collision, not only helicopter hits.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public GameObject spark;
}
