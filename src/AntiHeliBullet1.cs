using System;
using UnityEngine;

public class AntiHeliBullet1 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		 // At 60 fps, deltaTime is about 0.0167, so the speed is about 50 units per second.
		 base.rigidbody.velocity = base.transform.forward * Time.deltaTime * 3000f;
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
