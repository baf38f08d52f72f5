/*
 * Moves a ship forward until its z reaches -200, then flags isShipArrived, which GameManager
 * treats as failure. Damage comes through HealthFunc, clamped at zero, and below 50 health the
 * smoke and fire show. When health is zero and myterro is zero, the ship enables AutoDestruct,
 * tilts and decrements GameManager.childCount once.
 */
using UnityEngine;
using GlobalScripts;
public class ShipBeahviour : MonoBehaviour {
	public float ShipHealth = 100;
	public GameObject smoke;
	public GameObject fire;

	public GameObject fire1;
	public int myterro;
	private bool expflag;
	private bool expflag1;

	// Use this for initialization
	void Start () {
		foreach(Transform child in transform)
		{
			if(child.gameObject.tag=="Terro")
			{
				myterro++;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ShipHealth < 50) {
			smoke.SetActive(true);
			fire.SetActive(true);
			fire1.SetActive(true);
		}
		Debug.Log(transform.position.z);
		if (transform.position.z < -200) {
						transform.position += transform.forward * Time.deltaTime*4;
				} else {
			GlobalInfo.isShipArrived = true;
				}
		if (expflag1 == false) {
						if (ShipHealth == 0&&myterro==0) {
								expflag = true;
								transform.GetComponent<AutoDestruct> ().enabled = true;
								expflag1 = true;
						}
				}
		if (expflag) {
			GameManager.childCount--;
			Quaternion rotation = Quaternion.Euler (15, 0, 0);
			transform.rotation = rotation;
			expflag = false;
				}
	}

	public void HealthFunc(float damage)
	{
		ShipHealth -= damage;
		if (ShipHealth <= 0) {
			ShipHealth = 0;
				}
	}


}
