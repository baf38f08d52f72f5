/*
 * Acts as a trigger: a bullet or missile entering sets the range-shoot flag, and any later trigger
 * entry deactivates this object.
 */
using UnityEngine;

public class IsRand : MonoBehaviour 
{
	void Start ()
	{
	    
	}
	
	void Update ()
	{
	    
	}

	void OnTriggerEnter(Collider col)
	{
	    if (GlobalScripts.GlobalInfo.isRangeShoot)
	    {
	        gameObject.SetActive(false);
	    }
	    if (col.gameObject.tag == "bullet" || col.gameObject.tag == "missile")
	    {
	         GlobalScripts.GlobalInfo.isRangeShoot = true;
	    }
	}
}
