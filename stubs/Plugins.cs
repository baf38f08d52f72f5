// Stand-ins for the game's plug-ins, which are outside code that can't be had here: NGUI's widgets
// (UISlider, UILabel, UIButton, TweenAlpha), the ConsoliAds ad service, the weapon, touch, radar and
// camera-follow packages and AutoDestruct. Each holds only what the scripts call, written from them.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour { }

public class TweenAlpha : MonoBehaviour
{
	public float from = 1;
	public float to = 1;
}

// An ad service is not rebuilt: it shows no ad and only keeps what was asked, for the host to show.
public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();
	public List<string> asked = new List<string>();
	public void ShowAd(int scene) { asked.Add("ShowAd(" + scene + ")"); }
	public void showAdmobBanner() { asked.Add("showAdmobBanner"); }
	public void hideAdmobBanner() { asked.Add("hideAdmobBanner"); }
}

// Fires one copy of its projectile from its own position and heading, at most once a fireRate.
public class WeaponLauncher : MonoBehaviour
{
	public GameObject projectile;
	public float fireRate = 0.1f;
	float nextFire;

	public void Shoot()
	{
		if (Time.time < nextFire)
			return;
		nextFire = Time.time + fireRate;
		Object.Instantiate(projectile, transform.position, transform.rotation);
	}
}

// The on-screen stick: its axes are the stand-in's Input axes, which the host sets.
public class TouchController : MonoBehaviour
{
	public float GetAxis(string name) { return Input.GetAxis(name); }
}

// Display components that the game switches on and off; nothing of theirs is called.
public class RadarSystem : MonoBehaviour { }

public class CameraSmoothFollow : MonoBehaviour { }

// Removes its object delay seconds after it is switched on.
public class AutoDestruct : MonoBehaviour
{
	public float delay = 3;

	void Update()
	{
		delay -= Time.deltaTime;
		if (delay <= 0)
			Destroy(gameObject);
	}
}
