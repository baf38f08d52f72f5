/*
 * Drives the player helicopter. Enable/Disable methods set firing flags, and Update fires one
 * launcher per frame from them. FixedUpdate clamps position to a box, applies touch thrust, and
 * turns the body from accelerometer tilt measured against the reading taken in Start. Collisions
 * with buildings or water zero myHeliHealth. After that, FixedUpdate shows smoke and enables
 * gravity, and Indicator stops drawing the crosshair.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
			public Vector3 euler;
			public float turnSpeed = 10.0f;
			public float maxTurnLean = 50;
			public float maxTilt = 50;
			public float sensitivity = 10.0f;
			public float forwardForce = 1;
			public float sideForce = 1;
		
			private float normalizedSpeed = 10;
			
			public TouchController touchCtrl;
			
			public WeaponLauncher b_WeaponLauncher;
			public WeaponLauncher gm_WeaponLauncher;
				
			private ParticleEmitter pEmitter;
			private Transform myTransform ;
		    public static float maxHealth;
		    private RaycastHit hit;
		    
		    private float posY;
		    
		    /// <summary>
		    /// Baseline reading, so tilt is measured from how the device was held at Start.
		    /// </summary>
		    Vector3 initAccel = Vector3.zero;
			public float  myHeliHealth = 1;
			public Vector3 accelerator = Vector3.zero;
			
			private bool isShootBullet;
			private bool isShootMissile;
		    private float moveVal;
		    
		    public GameObject helipar;
		    public GameObject waterpar;
		    
			void Start ()
			{
			    myTransform = transform;
			    if (gm_WeaponLauncher == null)
			    {
			       // Fallback lookup by scene path; note gm_WeaponLauncher takes the Bullet
			       // launcher and b_WeaponLauncher the Missile one.
			       gm_WeaponLauncher = GameObject.Find("Player/weapon/Bullet").GetComponent<WeaponLauncher>();
			    }
			    if (b_WeaponLauncher == null)
			    {
			       b_WeaponLauncher = GameObject.Find("Player/weapon/Missile").GetComponent<WeaponLauncher>();
			    }
				initAccel = Input.acceleration;
			}
			
			public void EnableShootBullet ()
			{
				isShootBullet = true;
			}
		
			public void DisableShootBullet ()
			{
				isShootBullet = false;
			}
			
			public void EnableShootMissile ()
			{
				isShootMissile = true;
			}
		
			public void DisableShootMissile ()
			{
				isShootMissile = false;
			}
			void Update ()
			{
			    // Clamping negatives to zero lets the `!= 0` checks here and in Indicator treat
			    // any non-positive health as dead.
			    if (myHeliHealth <= 0)
			    {
			        myHeliHealth = 0;
			    }
			    
				// Bullets take precedence: with both flags set, only the bullet launcher fires.
				if (isShootBullet)
				{
					gm_WeaponLauncher.Shoot();
				}
				else if (isShootMissile)
				{
					b_WeaponLauncher.Shoot();
				}
				
			}
		
			void FixedUpdate () 
			{
			    // While this flag is set, all clamping, thrust and steering are skipped.
			    if (GlobalScripts.GlobalInfo.isPeopleshoot)
			    {
			        return;
			    }
			    //Z
			    if (myTransform.position.z > 600)
				{
					// Position is held in z [-1000, 600], x [600, 1200] and y at most 150, with no
					// lower y bound.
					myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 600);
				}
				else if (myTransform.position.z < -1000)
				{
					myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -1000);
				}
				
				//X
				if (myTransform.position.x < 600)
				{
					myTransform.position = new Vector3(600, myTransform.position.y, myTransform.position.z);
				}
				else if (myTransform.position.x > 1200)
				{
					myTransform.position = new Vector3(1200, myTransform.position.y, myTransform.position.z);
				}
				
				//Y
				if (myTransform.position.y > 150)
				{
					myTransform.position = new Vector3(myTransform.position.x, 150, myTransform.position.z);
				}
				
			    if (myHeliHealth != 0)
				{
					if(touchCtrl.GetAxis("Vertical")  >0)
					{
						rigidbody.AddRelativeForce(0,0, normalizedSpeed * forwardForce * Time.deltaTime * touchCtrl.GetAxis("Vertical") );
					}
					else
					{
					    // Backward input gets half the force: Vertical -1 gives -5 units times
					    // deltaTime, versus +10 for full forward.
					    rigidbody.AddRelativeForce(0,0, normalizedSpeed * forwardForce * Time.deltaTime * touchCtrl.GetAxis("Vertical")*0.5f);
					}
					
					
					if( touchCtrl.GetAxis("Mouse X") != 0 )
					{
						// The minus sign makes positive Mouse X push along local -x.
						rigidbody.AddRelativeForce(-touchCtrl.GetAxis("Mouse X") * sideForce * Time.fixedDeltaTime , 0, 0 );
					}
					
					accelerator = Input.acceleration - initAccel;
					// Yaw accumulates every step, so holding accelerator.x at 0.1 with turnSpeed
					// 10 keeps turning 1 degree per step.
					euler += new Vector3(0, (accelerator.x) * turnSpeed, 0);
					// Roll eases toward -accelerator.x * maxTurnLean, e.g. -5 degrees for
					// accelerator.x 0.1 and lean 50.
					euler = new Vector3(euler.x, euler.y, Mathf.Lerp(euler.z, -accelerator.x*maxTurnLean, Time.deltaTime));
					euler = new Vector3(Mathf.Lerp(euler.x,accelerator.y * maxTilt,Time.deltaTime), euler.y, euler.z);
						
					Quaternion rotation = Quaternion.Euler(euler);
					// Quaternion.Lerp clamps t to 1, so with sensitivity 10 the rotation is
					// applied directly.
					myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rotation, sensitivity);
				}
				else
				{
					// Runs every physics step while health is zero, letting the helicopter fall.
					smoke.SetActive(true);
					rigidbody.useGravity = true;
				}
			}
			
			public GameObject smoke;
			
			public Transform Landing;
			
			public void OnCollisionEnter(Collision col)
			{
			    if (col.gameObject.tag == "Building")
			    {
			         Instantiate(helipar, this.transform.position, this.transform.rotation);
			         myHeliHealth = 0;
			    }
				else if(col.gameObject.tag == "water")
				{
				    Instantiate(helipar, this.transform.position, this.transform.rotation);
				    Instantiate(waterpar, this.transform.position, this.transform.rotation);
				    myHeliHealth = 0;
				}
			    // Checked independently of the crash tags; isNext is set only when
			    // GameManager.childCount is zero.
			    if (col.gameObject.tag == "landing")
				{
				    if (GameManager.childCount == 0)
				    {
				        GlobalScripts.GlobalInfo.isNext = true;
				    }
				}
			}
}
