/*
 * Drives the level scene through the Game helpers and checks how the helicopter, gunmen, vehicles
 * and markers behave. Each test enters a level with Level, then feeds commands through Do: waits
 * that advance time, and injected stick, tilt, button, hit, touch and trigger events. It then
 * reads positions, flags and animator states from scene objects and from statics such as
 * GlobalInfo and GameManager.childCount. Several tests write those fields directly to force a
 * state, then wait a short step such as 0.05 s so the scripts react before the assertions.
 */
using GlobalScripts;
using UnityEngine;
using Xunit;

// The helicopter, the enemies and the markers.
public class ActorTests : Game
{
	static Transform Player { get { return Get<Transform>("Player"); } }

	[Fact]
	public void TheStickPushesAndTiltTurnsBanksAndPitchesAgainstTheNeutralPose()
	{
		// Set before the level starts, so this reading is the neutral pose that later tilts are
		// measured against, and euler is expected to stay zero while it is unchanged.
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Level(1);
		Rigidbody body = Get<Rigidbody>("Player");
		Do("stick Vertical 1", "wait 1");
		float ahead = body.velocity.z;
		Assert.True(ahead > 0 && Player.position.z > -100 && Heli.euler.Equals(Vector3.zero));
		Do("stick Vertical -1", "wait 1");
		// Reversing the stick for the same second is expected to halve the forward speed, to two
		// decimals, rather than reverse it.
		Assert.Equal(ahead / 2, body.velocity.z, 2);
		Do("stick Vertical 0", "stick Mouse X 1", "wait 0.5");
		Assert.True(body.velocity.x < 0);
		Do("tilt 0.3 0.2", "wait 0.5");
		Assert.True(Heli.euler.y > 0 && Heli.euler.z < 0 && Heli.euler.x > 0);
		// The helicopter's forward must match the direction its stored euler angles give, to
		// within a thousandth.
		Assert.True(Vector3.Distance(Quaternion.Euler(Heli.euler) * Vector3.forward, Player.forward) < 0.001f);
		// Zero health is written directly; one 0.05 s step is enough for the smoke to show and
		// gravity to take over.
		Heli.myHeliHealth = 0;
		Do("wait 0.05");
		Assert.True(Shown("Player/Smoke") && body.useGravity);
	}

	[Fact]
	public void TheHelicopterIsKeptInsideThePlayArea()
	{
		Level(1);
		Player.position = new Vector3(1300, 200, 700);
		Do("wait 0.05");
		// The expected values clamp x to 600..1200, y to at most 150 and z to -1000..600: (1300,
		// 200, 700) becomes (1200, 150, 600) and (500, 50, -1100) becomes (600, 50, -1000), with y
		// 50 left as it was.
		Assert.Equal(new Vector3(1200, 150, 600), Player.position);
		Player.position = new Vector3(500, 50, -1100);
		Do("wait 0.05");
		Assert.Equal(new Vector3(600, 50, -1000), Player.position);
	}

	[Fact]
	public void BuildingsAndWaterCrashItAndTheLandingPadCountsOnceAllTargetsAreDown()
	{
		Level(1);
		Do("touch Player LandingPad");
		// While targets remain, the pad does nothing; setting GameManager.childCount to 0 further
		// down is what lets the pad count.
		Assert.False(GlobalInfo.isNext);
		Do("touch Player Building");
		// A building crash leaves debris but no splash; only water makes the splash.
		Assert.True(Heli.myHeliHealth == 0 && Shown("Debris(Clone)") && !Shown("Splash(Clone)"));
		Do("touch Player Water");
		Assert.True(Shown("Splash(Clone)"));
		GameManager.childCount = 0;
		Do("touch Player LandingPad");
		Assert.True(GlobalInfo.isNext);
	}

	[Fact]
	public void TheCrosshairIsDrawnAtTheCentreWhileAliveAndNotPaused()
	{
		Level(1);
		// The focus is the rect's centre, (368 + 16, 176 + 16) = (384, 192), with y taken from the
		// other edge of the 480-high screen: 480 - 192 = 288.
		Assert.Equal(new Rect(368, 176, 32, 32), Assert.Single(GUI.drawn).position);
		Assert.Equal(new Vector2(384, 288), Get<Indicator>("Player").focus);
		Do("key escape");
		// Escape pauses and the crosshair stops drawing; after resuming, zero health stops it as
		// well.
		Assert.Empty(GUI.drawn);
		Do("press Resume");
		Heli.myHeliHealth = 0;
		Do("wait 0.05");
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void AGunmanInRangeTurnsAndFiresInPlayAndOnceShotIsRemovedAndCounted()
	{
		// Passing false keeps the intro running, and the gunman must not fire during it; skipClick
		// ends it.
		Level(2, false);
		Do("wait 1");
		Assert.False(Shown("GunmanBullet(Clone)"));
		Do("press skipClick", "wait 1");
		Transform gunman = Get<Transform>("BoatGunman");
		Vector3 aim = Player.position - gunman.position;
		// The gunman turns only about the vertical axis, so the aim is flattened onto the ground
		// before it is compared with his forward.
		Assert.True(Vector3.Distance(new Vector3(aim.x, 0, aim.z).normalized, gunman.forward) < 0.05f);
		Assert.True(Get<Animator>("BoatGunman").GetBool("IsShoot") && Shown("GunmanBullet(Clone)"));
		// Level 2 starts with childCount 2, so one kill leaves 1; the extra hit of 10 on the dead
		// gunman must not lower it again.
		Do("hit BoatGunman 100", "wait 0.05", "hit BoatGunman 10");
		Assert.True(Get<Animator>("BoatGunman").GetBool("IsDead") && Get<BoatBehaviour>("Mission2/Boat").myterro == 0);
		Assert.Equal(1, GameManager.childCount);
		Do("wait 3");
		Assert.False(Shown("BoatGunman"));
	}

	[Fact]
	public void TheRangeAlarmMakesAGunmanOutOfRangeFireAfterItsDelay()
	{
		Level(4);
		Do("wait 1");
		Assert.False(Get<Animator>("BoatGunman").GetBool("IsShoot"));
		// The rocket is fired and then placed into RangeAlarm by command; both gunmen, out of
		// range, must start firing within 6.1 s.
		Do("press OnMissilePress", "wait 0.05", "enter RangeAlarm Rocket(Clone)", "press OnMissileRelease", "wait 6.1");
		Assert.True(Get<Animator>("BoatGunman").GetBool("IsShoot") && Get<Animator>("ShipGunman").GetBool("IsShoot"));
	}

	[Fact]
	public void AGunmansBulletFliesAndHittingTheHelicopterCostsHealth()
	{
		Level(2);
		Do("wait 0.5");
		GameObject bullet = Host.Find("GunmanBullet(Clone)");
		Vector3 from = bullet.transform.position;
		Do("wait 0.1");
		// At 50 units a second, a 0.1 s wait moves the bullet about 5, hence the window from 4 to
		// 6.5.
		Assert.InRange(Vector3.Distance(from, bullet.transform.position), 4, 6.5f);
		// One frame of exactly 1/30 s, run directly, to read the speed the bullet keeps.
		Engine.Frame(1 / 30f);
		Assert.Equal(50, bullet.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Do("touch GunmanBullet(Clone) Player");
		// A hit on the helicopter costs 0.005 health and removes the bullet; a bullet that hits a
		// building is removed at no cost.
		Assert.True(!bullet && Heli.myHeliHealth == 1 - 0.005f && Shown("Spark(Clone)"));
		bullet = Host.Find("GunmanBullet(Clone)");
		Do("touch GunmanBullet(Clone) Building");
		Assert.True(!bullet && Heli.myHeliHealth == 1 - 0.005f);
	}

	[Fact]
	public void ATruckDrivesItsLoopAndOnceShotCrashesIsRemovedAndCountsOnce()
	{
		Level(1);
		Transform truck = Get<Transform>("Truck");
		Do("wait 1");
		// After one second the truck is within 0.2 of (903.5, 0, -40) on its loop.
		Assert.InRange(Vector3.Distance(truck.position, new Vector3(903.5f, 0, -40)), 0, 0.2f);
		Get<NavMeshAgent>("Truck").speed = 100;
		Do("wait 0.5");
		Assert.True(truck.position.z > -40);
		Do("hit Truck 100", "wait 1");
		// The shot truck stops at speed 0 and plays crash, childCount drops to 0, and the truck is
		// gone 2.1 s later.
		Assert.True(Get<NavMeshAgent>("Truck").speed == 0 && truck.animation.IsPlaying("crash"));
		Assert.Equal(0, GameManager.childCount);
		Do("wait 2.1");
		Assert.False(Shown("Mission1/Truck"));
	}

	[Fact]
	public void ACivilianTruckDrivesAndOnceShotCountsAsACivilianShotAndIsThrownOnce()
	{
		Level(1);
		Transform car = Get<Transform>("CivilianTruck");
		Vector3 from = car.position;
		Do("wait 1");
		// About 3.5 units covered in the first second.
		Assert.InRange(Vector3.Distance(from, car.position), 3.4f, 3.6f);
		Do("hit CivilianTruck 100");
		Rigidbody body = Get<Rigidbody>("TruckBody");
		// The hit marks a civilian shot and throws the body upward at 8 with physics switched on;
		// gravity then lowers that speed.
		Assert.True(GlobalInfo.isPeopleshoot && !body.isKinematic && body.velocity.y == 8);
		Do("wait 0.2");
		Assert.True(body.velocity.y < 8);
	}

	[Fact]
	public void ABoatSailsBurnsAndGoesDownOnlyOnceItsGunmanIsDead()
	{
		Level(2);
		Transform boat = Get<Transform>("Mission2/Boat");
		Do("wait 1");
		// The boat reaches z -395 after one second, to the nearest unit.
		Assert.Equal(-395, boat.position.z, 0);
		Do("hit Boat 60", "wait 0.05");
		Assert.True(Shown("Mission2/Boat/Fire"));
		Do("hit Boat 40", "wait 0.05");
		// Full damage (60 + 40) sets the boat burning, but it stays afloat and counted, with
		// childCount at 2, while its gunman lives.
		Assert.True(Shown("Mission2/Boat") && GameManager.childCount == 2);
		Do("hit BoatGunman 100", "wait 0.5");
		Assert.True(!Shown("Mission2/Boat") && Shown("Explosion(Clone)") && GameManager.childCount == 0);
		Assert.False(GlobalInfo.isShipArrived);
	}

	[Fact]
	public void ABoatOrShipAtItsArrivalLineCountsAsArrived()
	{
		Level(4);
		Get<Transform>("Mission4/Boat").position = new Vector3(800, 0, -220.5f);
		Do("wait 0.05");
		Assert.False(GlobalInfo.isShipArrived);
		Do("wait 0.1");
		// The expected results need the boat to count as arrived between 0.05 s and 0.15 s after
		// being placed, and the ship within the first 0.05 s.
		Assert.True(GlobalInfo.isShipArrived);
		GlobalInfo.isShipArrived = false;
		Get<Transform>("Mission4/Boat").position = new Vector3(800, 0, -300);
		Get<Transform>("Mission4/Ship").position = new Vector3(1000, 0, -200.05f);
		Do("wait 0.05");
		Assert.True(GlobalInfo.isShipArrived);
	}

	[Fact]
	public void AShipSailsSmokesAndBurnsAndTipsOnlyOnceItsGunmanIsDead()
	{
		Level(3);
		Transform ship = Get<Transform>("Mission3/Ship");
		Do("wait 1");
		Assert.Equal(-596, ship.position.z, 0);
		Do("hit Ship 60", "wait 0.05");
		Assert.True(Shown("Mission3/Ship/Smoke") && Shown("Mission3/Ship/Fire") && Shown("Mission3/Ship/Fire2"));
		Do("hit Ship 40", "wait 0.05");
		// At full damage the ship stays level and counted until ShipGunman dies; it then tips to
		// 15 degrees about x within 0.5 s and is gone 3 s later.
		Assert.True(ship.rotation.Equals(Quaternion.identity) && GameManager.childCount == 2);
		Do("hit ShipGunman 100", "wait 0.5");
		Assert.Equal(15, ship.eulerAngles.x, 3);
		Assert.Equal(0, GameManager.childCount);
		Do("wait 3");
		Assert.False(Shown("Mission3/Ship"));
	}

	[Fact]
	public void ADeadCivilianPlaysTheDeadAnimation()
	{
		Level(1);
		Assert.False(Get<Animator>("Civilian").GetBool("IsDead"));
		// isDead is set directly; the animator follows within one step.
		Get<CivilianBehaviour>("Civilian").isDead = true;
		Do("wait 0.05");
		Assert.True(Get<Animator>("Civilian").GetBool("IsDead"));
	}

	[Fact]
	public void AShotIntoTheRangeAlarmRaisesItAndALaterEntryHidesIt()
	{
		Level(4);
		Do("enter RangeAlarm Player");
		// The player entering does not raise the alarm; only a fired shell does.
		Assert.False(GlobalInfo.isRangeShoot);
		Do("press OnShellPress", "wait 0.05", "enter RangeAlarm Shell(Clone)");
		Assert.True(GlobalInfo.isRangeShoot && Shown("Mission4/RangeAlarm"));
		Do("enter RangeAlarm Shell(Clone)");
		Assert.False(Shown("Mission4/RangeAlarm"));
	}

	[Fact]
	public void AHoleMarkerFacesTheCameraAndHidesNearIt()
	{
		Level(1);
		Transform hole = Get<Transform>("Mission1/Hole");
		// The marker starts turned toward the main camera; a camera 69 units away along -z hides
		// it.
		Assert.True(Vector3.Distance((Camera.main.transform.position - hole.position).normalized, hole.forward) < 0.01f);
		Camera.main.transform.position = hole.position + new Vector3(0, 0, -69);
		Do("wait 0.05");
		Assert.False(Shown("Mission1/Hole"));
	}
}
