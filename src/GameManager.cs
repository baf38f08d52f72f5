/*
 * Runs levels one to four of a helicopter mission. Start and NextLevel place the helicopter, main
 * camera and active mission from arrays indexed by GlobalInfo.levelnumber minus one. Update then
 * plays an intro camera fly-through, counts down the level timer and watches for failure or
 * success. The intro ends when camtime reaches zero, by running down or through skipClick, and
 * only then do the timer, touch UI and radar start. Failure fades Time.timeScale to zero and shows
 * one of four failure panels; success fires once childCount, which ShipBeahviour and others
 * decrement, reaches zero.
 */
using UnityEngine;
using System.Collections;
using GlobalScripts;

public class GameManager : MonoBehaviour {
	
	public GameObject listener;
	public GameObject touch;
	public GameObject MainMenu;
	public GameObject missionCom;
	public GameObject complete;
	public GameObject PasueMenu;
	public GameObject missionFaild;
	public GameObject missionFaild1;
	public GameObject missionFaild2;
	public GameObject missionFaild3;
	/// <summary>
	/// Missions, MyHeliPos, count, Leveltime, Camerapos, cameraTime and brifinglabel are all
	/// indexed by levelnumber minus one, so each needs an entry for every level that can be
	/// reached.
	/// </summary>
	public GameObject[] Missions;
	public Transform[] MyHeliPos;
	/// <summary>
	/// Starting value of childCount for each level; the level is won when childCount reaches zero.
	/// </summary>
	public int[] count;
	public UISlider myhealth;
	private Transform myHelicopter;
	public GameObject killLabel;
	/// <summary>
	/// Seconds left per level. Update counts the entry down in place during play and clamps it at
	/// zero, and a zero entry counts as failure.
	/// </summary>
	public float[]Leveltime;
	public UILabel timelabel;
	public Transform exppos;
	public GameObject sprite;
	public GameObject nextsprite;
	public Transform[] Camerapos;
	public float[] cameraTime;
	public bool[] cameraflag;
	public GameObject[] brifinglabel;
	public GameObject uiCamera;
	public GameObject uiCamera1;

	/// <summary>
	/// Seconds left of the intro camera run for the current level, loaded from cameraTime.
	/// </summary>
	private float camtime;
	private bool increase;
	private bool decrease;
	private float aatime = 3;
	/// <summary>
	/// Lets the end-of-level block show its panel, ad and save only once per level; NextLevel sets
	/// it back to true.
	/// </summary>
	private bool admobflag = true;
	private bool admobflag1 = true;
	/// <summary>
	/// True while the intro fly-through plays; during it Escape skips the intro instead of pausing.
	/// </summary>
	public  bool isActioncamera =true;
	public static GameManager instance;
	/// <summary>
	/// Delay in scaled seconds between childCount reaching zero and the mission-complete panel;
	/// NextLevel resets it to 5.
	/// </summary>
	private float completeTime = 5f;
	/// <summary>
	/// Static so other scripts can decrement it as targets are destroyed; it is reloaded from count
	/// whenever a level starts.
	/// </summary>
	public static int childCount = 0;

	void Start () {
		// Replay and ReturnHome load a scene while time may still be stopped, so the scale is
		// restored here.
		Time.timeScale = 1;

		        if(GlobalInfo.isSound)
		        {
								// Parks the listener beside the intro UI camera while the
								// fly-through plays.
								listener.transform.position = uiCamera1.transform.position + new Vector3(1, 1, 1);
		        }
		GlobalInfo.isNext = false;
		GlobalInfo.isPause = false;
		GlobalInfo.isPeopleshoot = false;
		GlobalInfo.isShipArrived = false;
		
		
		GameObject go = GameObject.FindGameObjectWithTag ("MyHelicopter");
		myHelicopter = go.transform;
		// levelnumber is 1-based, so level 1 uses index 0 of every per-level array.
		Missions [GlobalInfo.levelnumber - 1].SetActive (true);
		myHelicopter.position = MyHeliPos [GlobalInfo.levelnumber - 1].position;
		myHelicopter.GetComponent<PlayerControl>().euler = MyHeliPos [GlobalInfo.levelnumber - 1].eulerAngles;
		childCount = count [GlobalInfo.levelnumber - 1];
				Camera.main.transform.position = Camerapos [GlobalInfo.levelnumber - 1].position;
		Camera.main.transform.rotation = Camerapos [GlobalInfo.levelnumber - 1].rotation;
		camtime = cameraTime [GlobalInfo.levelnumber - 1];
		
	}
	
	void Update () {

		// Escape pauses during play but skips the intro during the fly-through.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if(!isActioncamera)
			{
				Pasue();
			}
			else
			{
				skipClick();
			}
		}
		// The four level branches differ only in camera speed, 8 units per second for levels 1 and
		// 4 and 6 for levels 2 and 3; a levelnumber outside 1 to 4 matches no branch, so camtime
		// is not counted down.
		if (isActioncamera) {
						if (GlobalInfo.levelnumber == 1) {
								// At the end of the intro, the gameplay UI camera, touch controls,
								// radar, engine sound and follow camera come on, and the listener
								// is parented to the main camera so it moves with it.
								if (camtime <= 0) {
										isActioncamera = false;
										GlobalInfo.isPause = false;
										uiCamera.SetActive (true);
			uiCamera1.SetActive(false);
										touch.SetActive (true);
					myHelicopter.transform.GetComponent<RadarSystem> ().enabled=true;
					myHelicopter.transform.GetComponent<AudioSource> ().enabled=true;
					Camera.main.transform.GetComponent<CameraSmoothFollow>().enabled=true;
					        if(GlobalInfo.isSound)
					        {
						listener.transform.parent = Camera.main.transform;
						listener.transform.position = Camera.main.transform.position;
						listener.transform.localRotation = Quaternion.Euler (0, 0, 0);
					        }
								} else {
										// This runs every intro frame, so a new Actionlabel
										// coroutine starts each frame, and each shows the briefing
										// label two seconds later. isPause stays true so the level
										// timer does not run.
										StartCoroutine("Actionlabel");
										GlobalInfo.isPause = true;
										// Moves the camera along its forward axis by 8 times
										// deltaTime each frame; a 5-second intro covers about 40
										// units.
										Camera.main.transform.position += Camera.main.transform.forward * Time.deltaTime * 8;
										camtime -= Time.deltaTime;
								}
						} else if (GlobalInfo.levelnumber == 2) {
								if (camtime <= 0) {
										isActioncamera = false;
										GlobalInfo.isPause = false;
										uiCamera.SetActive (true);
			uiCamera1.SetActive(false);
										touch.SetActive (true);
					myHelicopter.transform.GetComponent<RadarSystem> ().enabled=true;
					myHelicopter.transform.GetComponent<AudioSource> ().enabled=true;
					Camera.main.transform.GetComponent<CameraSmoothFollow>().enabled=true;
					        if(GlobalInfo.isSound)
					        {
						listener.transform.parent = Camera.main.transform;
						listener.transform.position = Camera.main.transform.position;
						listener.transform.localRotation = Quaternion.Euler (0, 0, 0);
					        }
								} else {
					StartCoroutine("Actionlabel");
										GlobalInfo.isPause = true;
										Camera.main.transform.position += Camera.main.transform.forward * Time.deltaTime * 6;
										camtime -= Time.deltaTime;
								}
						} else if (GlobalInfo.levelnumber == 3) {
								if (camtime <= 0) {
										isActioncamera = false;
										GlobalInfo.isPause = false;
										uiCamera.SetActive (true);
			uiCamera1.SetActive(false);
										touch.SetActive (true);
					myHelicopter.transform.GetComponent<RadarSystem> ().enabled=true;
					myHelicopter.transform.GetComponent<AudioSource> ().enabled=true;
					Camera.main.transform.GetComponent<CameraSmoothFollow>().enabled=true;
					        if(GlobalInfo.isSound)
					        {
						listener.transform.parent = Camera.main.transform;
						listener.transform.position = Camera.main.transform.position;
						listener.transform.localRotation = Quaternion.Euler (0, 0, 0);
					        }
								} else {
					StartCoroutine("Actionlabel");
										GlobalInfo.isPause = true;
										Camera.main.transform.position += Camera.main.transform.forward * Time.deltaTime * 6;
										camtime -= Time.deltaTime;
								}
						} else if (GlobalInfo.levelnumber == 4) {
								if (camtime <= 0) {
										isActioncamera = false;
										GlobalInfo.isPause = false;
										uiCamera.SetActive (true);
			uiCamera1.SetActive(false);
										touch.SetActive (true);
					myHelicopter.transform.GetComponent<RadarSystem> ().enabled=true;
					myHelicopter.transform.GetComponent<AudioSource> ().enabled=true;
					Camera.main.transform.GetComponent<CameraSmoothFollow>().enabled=true;
					        if(GlobalInfo.isSound)
					        {
						listener.transform.parent = Camera.main.transform;
						listener.transform.position = Camera.main.transform.position;
						listener.transform.localRotation = Quaternion.Euler (0, 0, 0);
					        }
								} else {
					StartCoroutine("Actionlabel");
										GlobalInfo.isPause = true;
										Camera.main.transform.position += Camera.main.transform.forward * Time.deltaTime * 8;
										camtime -= Time.deltaTime;
								}
						}
		}
				
		// The timer runs only during play, not while paused or in the intro.
		if (!GlobalInfo.isPause&&!isActioncamera) {
			Leveltime [GlobalInfo.levelnumber - 1] -= Time.deltaTime;
		}
		// Clamping at zero keeps the exact comparisons with 0 further down reliable.
		if (Leveltime [GlobalInfo.levelnumber - 1] <= 0) {
			Leveltime [GlobalInfo.levelnumber - 1] = 0;
		}
		// The time left shows as whole minutes and leftover seconds. For example, 125.7 becomes
		// 125, which shows as "02:05".
		int seconds = Mathf.FloorToInt(Leveltime [GlobalInfo.levelnumber - 1]);
		int minutes = seconds / 60;
		seconds = seconds % 60;
		// Minutes below ten get a leading zero; 600 seconds gives minutes 10 and seconds 0, takes
		// the else branch and shows "10:00".
		if (minutes < 10) {
			if(seconds >= 10)
			{
				timelabel.text = "0"+minutes.ToString()+":"+seconds.ToString();
			}
			else
			{
				timelabel.text = "0"+minutes.ToString()+":0"+seconds.ToString();
			}
		} else {
			if(seconds >= 10)
			{
				timelabel.text = minutes.ToString()+":"+seconds.ToString();
			}
			else
			{
				timelabel.text = minutes.ToString()+":0"+seconds.ToString();
			}
		}
		// The slider mirrors helicopter health each frame and is forced to zero on isPeopleshoot,
		// a zero timer or isShipArrived, so one test below covers every failure.
		myhealth.value = myHelicopter.GetComponent<PlayerControl>().myHeliHealth;
		if (GlobalInfo.isPeopleshoot||Leveltime [GlobalInfo.levelnumber - 1] == 0||GlobalInfo.isShipArrived) {
			myhealth.value = 0;
		}
				
		// The failure path runs every frame while health is zero: shooting and input stop, and
		// Time.timeScale drops by deltaTime each frame until it is below 0.1, then it is set to
		// zero.
		if (myhealth.value == 0) {
						GlobalInfo.isRangeShoot = false;
						GlobalInfo.isPause = true;
						OnShellRelease ();
						OnMissileRelease ();
						MainMenu.SetActive (false);
						touch.SetActive (false);
			myHelicopter.GetComponent<RadarSystem>().enabled=false;
						if (Time.timeScale < 0.1f) {
								// Panel choice goes in order: timer, ship arrival, isPeopleshoot,
								// then plain health loss, so when several hold, the earliest wins.
								if (admobflag) {
										        if(GlobalInfo.isSound)
										        {
									listener.transform.position = uiCamera.transform.position;
										        }
												ConsoliAds.Instance.ShowAd(3);
												if (Leveltime [GlobalInfo.levelnumber - 1] == 0) {
														missionFaild2.SetActive (true);
												} else if (GlobalInfo.isShipArrived) {
														missionFaild3.SetActive (true);
												} else if (GlobalInfo.isPeopleshoot) {
														missionFaild1.SetActive (true);
												} else {
														missionFaild.SetActive (true);
												}
												admobflag = false;
										}
										Time.timeScale = 0;


						} else {
								Time.timeScale -= Time.deltaTime;
						}

				} 
		// The success path also runs every frame while childCount is zero, and the panel waits
		// until completeTime has run out.
		if (childCount == 0) {
			GlobalInfo.isRangeShoot = false;
						GlobalInfo.isPause = true;
						OnShellRelease ();
						OnMissileRelease ();
						MainMenu.SetActive (false);
						touch.SetActive (false);
			myHelicopter.GetComponent<RadarSystem>().enabled=false;
						if (completeTime < 0) {
								if (admobflag) {
					if(GlobalInfo.isSound)
					{
									listener.transform.position = uiCamera.transform.position;
					}
					// The fade on nextsprite goes from 0 to 1; NextLevel destroys this TweenAlpha
					// so the next win can add a fresh one.
					nextsprite.AddComponent<TweenAlpha>();
					nextsprite.transform.GetComponent<TweenAlpha>().from = 0.0f;
					nextsprite.transform.GetComponent<TweenAlpha>().to = 1.0f;
					
										Missions [GlobalInfo.levelnumber-1].SetActive (false);
										brifinglabel[GlobalInfo.levelnumber - 1].SetActive(false);
										// levelnumber advances here, so NextLevel loads the
										// following level; past level 4 it is held at 4 and the
										// final completion panel shows instead.
										GlobalInfo.levelnumber ++;
										if (GlobalInfo.levelnumber <= 4) {
												missionCom.SetActive (true);
										} else {
												GlobalInfo.levelnumber=4;
												complete.SetActive (true);
										}
												
												// Compares the already advanced levelnumber with the
												// stored value but saves levelnumber minus one;
												// clearing level 2 with 1 stored gives 3 > 1, so 2
												// is saved.
												if (GlobalInfo.levelnumber > PlayerPrefs.GetInt ("HelicopterMotorbike")) {
														PlayerPrefs.SetInt ("HelicopterMotorbike", GlobalInfo.levelnumber-1);
				}
				ConsoliAds.Instance.ShowAd(3);
										admobflag = false;
								}
						} else {
								completeTime -= Time.deltaTime;
						}


				}
				
		
		}
	
	/// <summary>
	/// The shooting buttons pass presses and releases to PlayerControl; the end-of-level paths call
	/// the release methods to stop firing.
	/// </summary>
	public void OnShellPress(){
		myHelicopter.GetComponent<PlayerControl> ().EnableShootBullet ();
	}
	
	public void OnShellRelease(){
		myHelicopter.GetComponent<PlayerControl> ().DisableShootBullet ();
	}
	
	public  void OnMissilePress(){
		myHelicopter.GetComponent<PlayerControl> ().EnableShootMissile ();
	}
	
	public void OnMissileRelease(){
		myHelicopter.GetComponent<PlayerControl> ().DisableShootMissile ();
	}
	/// <summary>
	/// Stops time and swaps to the pause menu; Resume undoes each step, including removing the fade
	/// TweenAlpha added to sprite.
	/// </summary>
	public void Pasue()
	{
				if(GlobalInfo.isSound)
		{
							listener.transform.position = uiCamera.transform.position;
		}

		Time.timeScale = 0;
		sprite.AddComponent<TweenAlpha>();
		sprite.transform.GetComponent<TweenAlpha>().from = 0.0f;
		sprite.transform.GetComponent<TweenAlpha>().to = 1.0f;
		GlobalInfo.isPause = true;
		MainMenu.SetActive(false);
		PasueMenu.SetActive(true);
		touch.SetActive(false);
		myHelicopter.GetComponent<RadarSystem>().enabled=false;
		        admobflag1 = true;
				if (admobflag1)
		       		 {
		         	ConsoliAds.Instance.ShowAd(2);
		        	    admobflag1 = false;
		       		 }


		}
	
	/// <summary>
	/// Called after Update has already advanced levelnumber; mirrors Start for the new level and
	/// restarts the intro. childCount, admobflag and completeTime must be reset here, or the zero
	/// left over from the last win would end the new level at once and the end block would be
	/// skipped.
	/// </summary>
	public void NextLevel()
	{
		GlobalInfo.isRangeShoot = false;
		Time.timeScale = 1;
		
		
		if(GlobalInfo.isSound)
		{
			listener.transform.position = Camera.main.transform.position;
		}
		GlobalInfo.isNext = false;
		GlobalInfo.isPeopleshoot = false;
		GlobalInfo.isShipArrived = false;
		GlobalInfo.isPause = false;
		MainMenu.SetActive(true);
		missionCom.SetActive(false);
				touch.SetActive (true);
				myHelicopter.GetComponent<RadarSystem>().enabled=true;
		Missions[GlobalInfo.levelnumber-1].SetActive(true);
		Destroy(nextsprite.GetComponent<TweenAlpha>());
		aatime = 3f;
		// A health of 1 fills the slider again.
		myHelicopter.GetComponent<PlayerControl>().myHeliHealth = 1;
		myHelicopter.GetComponent<PlayerControl>().accelerator = Vector3.zero;
		myHelicopter.position = MyHeliPos [GlobalInfo.levelnumber - 1].position;
		myHelicopter.GetComponent<PlayerControl>().euler = MyHeliPos [GlobalInfo.levelnumber - 1].eulerAngles;
		childCount = count [GlobalInfo.levelnumber - 1];
		admobflag = true;
		completeTime = 5f;
		isActioncamera =true;
		Camera.main.transform.GetComponent<CameraSmoothFollow>().enabled=false;
		myHelicopter.transform.GetComponent<AudioSource> ().enabled=false;
		uiCamera.SetActive(false);
		uiCamera1.SetActive(true);
		touch.SetActive(false);
		myHelicopter.transform.GetComponent<RadarSystem> ().enabled=false;
		Camera.main.transform.position = Camerapos [GlobalInfo.levelnumber - 1].position;
		Camera.main.transform.rotation = Camerapos [GlobalInfo.levelnumber - 1].rotation;
		camtime = cameraTime [GlobalInfo.levelnumber - 1];
		if(GlobalInfo.isSound)
		{
			listener.transform.parent = null;
			listener.transform.position = uiCamera1.transform.position + new Vector3(1, 1, 1);
		}
		
	}
	/// <summary>
	/// Start restores the time scale and flags after the reload.
	/// </summary>
	public void Replay()
	{
		GlobalInfo.isRangeShoot = false;
		Application.LoadLevel ("City Test scaled");
	}
	public void Resume()
	{
		if(GlobalInfo.isSound)
		{
			listener.transform.position = Camera.main.transform.position;
		}
		Time.timeScale = 1;
		GlobalInfo.isPause = false;
		PasueMenu.SetActive(false);
		MainMenu.SetActive(true);
		touch.SetActive(true);
		Destroy(sprite.GetComponent<TweenAlpha>());
		        admobflag1 = true;
		myHelicopter.GetComponent<RadarSystem>().enabled=true;

		}
	public void ReturnHome()
	{
		// Time.timeScale carries over scene loads, so it is restored before leaving.
		Time.timeScale = 1;
		
		GlobalInfo.isRangeShoot = false;
		Application.LoadLevel("MainScene");
	
	}

	/// <summary>
	/// Only zeroes camtime; the next Update then takes the intro-end branch for the current level.
	/// </summary>
	public void skipClick()
	{
		camtime = 0;
		if(GlobalInfo.isSound)
		{
		listener.transform.parent = Camera.main.transform;
		listener.transform.position = Camera.main.transform.position;
		listener.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}
	}

	/// <summary>
	/// Silences the briefing audio of the current level.
	/// </summary>
	public void disablesound()
	{
		brifinglabel[GlobalInfo.levelnumber-1].transform.GetComponent<AudioSource>().enabled = false;
	}

	IEnumerator Actionlabel()
	{
		// Waits in scaled time, so it stalls while Time.timeScale is zero.
		yield return new WaitForSeconds(2);
		
		brifinglabel[GlobalInfo.levelnumber-1].SetActive(true);
	}
}
