/*
 * Drives an enemy gunman that turns toward and fires at the object tagged MyHelicopter. Each
 * frame, Update decides whether to shoot. It shoots when the helicopter is in range, or when a
 * global range-shoot flag is set and a random 0–6 second delay has run out. While shooting, it
 * alternates between firing and crouching on countdown timers. HealthFunc takes damage; reaching
 * zero decrements the parent Ship's or Boat's counter and GameManager.childCount once, after which
 * Update plays the death animation and enables AutoDestruct.
 */
using UnityEngine;

public class TerroBehaviour : MonoBehaviour
{
	private Transform MainPlayer;
	private float shotTime = 0.2f;
	private Animator animator;
	private float shotTimeCounter;
	public GameObject bullet;
	public GameObject explosionFlame;
	public Transform cannonSP;
	private float shoottime = 6;
	private float crouchtime = 2;
	private float walktime = 2;
	private bool isShoot;
	private bool isCrouch;
	public float terroHealth = 100;
	public Transform waypoint;
	private float randomNumber;
	
	void Start ()
	{
		GameObject g= GameObject.FindGameObjectWithTag("MyHelicopter");
		MainPlayer = g.transform;
		animator = GetComponent<Animator>();
		randomNumber=Random.Range(0f,6f);
	}

	void Update ()
	{
		// The arrival, people-shoot and pause flags freeze everything, including all timers.
		if(GlobalScripts.GlobalInfo.isShipArrived||GlobalScripts.GlobalInfo.isPeopleshoot||GlobalScripts.GlobalInfo.isPause)
		    return;
		// Acts only while the helicopter's health is not exactly zero.
		if(MainPlayer.GetComponent<PlayerControl>().myHeliHealth!=0)
		{
		if(terroHealth==0)
		{
			animator.SetBool("IsDead", true);
			transform.GetComponent<AutoDestruct>().enabled = true;
		}
		else
		{
			// In range means closer than 100 units and lower than 10 units above the helicopter.
			if (Vector3.Distance(transform.position,MainPlayer.position) < 100 && transform.position.y<MainPlayer.transform.position.y+10)
			{ 
					isShoot = true;
			}
			else if(GlobalScripts.GlobalInfo.isRangeShoot)
		    {
					if(randomNumber<0)
					{
                          isShoot = true;
					}
					else
					{
						randomNumber-=Time.deltaTime;
						isShoot = false;
					}	
			}
			else
			{
				isShoot = false;
			}
			
			if (isShoot)
			{
				animator.SetBool("IsShoot", true);
				animator.SetBool("IsCrouch", false);
				
				// When the shoot timer runs out, the gunman crouches until the crouch timer also
				// runs out. Both timers then reset to random lengths: 4–7 s of shooting and 1–2 s
				// of crouching.
				if (shoottime < 0)
				{
					animator.SetBool("IsShoot", false);
					animator.SetBool("IsCrouch", true);
					isCrouch=true;
						if (crouchtime < 0)
						{
						    shoottime = Random.Range(4f,7f);
					        crouchtime = Random.Range(1f,2f);
						    isCrouch=false;
						}
						else
						{
							crouchtime -= Time.deltaTime;
						}
				}
				else
				{
					shoottime-= Time.deltaTime;
				}
				if(isCrouch)
				return;
				
				// The target keeps the gunman's own height, so the turn stays horizontal.
				Vector3 targetPos = new Vector3(MainPlayer.position.x,transform.position.y,MainPlayer.position.z);
				
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(targetPos - transform.position),Time.deltaTime*5);
					
					shotTimeCounter += Time.deltaTime;
					if (shotTimeCounter >= shotTime)
					{
							GameObject instance = (GameObject)Instantiate(bullet,cannonSP.position,Quaternion.identity);
							// Each bullet aims at the helicopter, offset by up to 1 unit on each
							// axis.
							instance.transform.LookAt(MainPlayer.transform.position+new Vector3(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f)));
							shotTimeCounter = 0;
					}
			}
			else
			{
				animator.SetBool("IsShoot", false);
				animator.SetBool("IsCrouch", false);
			}
		}
		}
    }
	
	public void HealthFunc(float damage)
	{
		// A gunman already at 0 has been counted; later hits change nothing.
		if(terroHealth == 0)
		{
			return;
		}
		terroHealth -= damage;
		if(terroHealth <= 0)
		{
			terroHealth = 0;
		}
		if (terroHealth == 0)
		{
			if(transform.parent.gameObject.tag=="Ship")
			{
				transform.parent.gameObject.transform.GetComponent<ShipBeahviour>().myterro--;
			}
			else if(transform.parent.gameObject.tag=="Boat")
			{
				transform.parent.gameObject.transform.GetComponent<BoatBehaviour>().myterro--;
			}
			GameManager.childCount --;
		}
		
	}	
}
