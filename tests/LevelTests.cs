/*
 * Checks the level flow: intro camera, clock, health bar, fail and win screens, saved progress,
 * pause menu and fire buttons. Each test drives GameManager through Game's commands and reads UI
 * objects by path. Many checks rest on timings: the 5 s loading wait, the intro lasting a few
 * seconds, the 5 s delay before a win and the slowed fail sequence. The waits chosen sit just
 * before and just after those edges.
 */
using System.Linq;
using GlobalScripts;
using UnityEngine;
using Xunit;

// The level scene, run by GameManager.
public class LevelTests : Game
{
	[Fact]
	public void LevelStartPlacesTheHelicopterCameraAndTargetsOfTheChosenLevel()
	{
		Level(3, false);
		Assert.True(Shown("Mission3") && !Shown("Mission1"));
		// The helicopter is placed on the level's HeliSpot facing 180 degrees, the camera starts
		// at CameraSpot3, and level 3 starts with two counted targets.
		Assert.Equal(Get<Transform>("HeliSpot3").position, Get<Transform>("Player").position);
		Assert.Equal(180, Heli.euler.y, 3);
		Assert.Equal(2, GameManager.childCount);
		Assert.Equal(Get<Transform>("CameraSpot3").rotation, Camera.main.transform.rotation);
		Assert.True(Vector3.Distance(Get<Transform>("CameraSpot3").position, Camera.main.transform.position) < 1);
	}

	[Fact]
	public void TheIntroFliesTheCameraThenHandsOverControl()
	{
		Level(1, false);
		Vector3 start = Camera.main.transform.position;
		Do("wait 1.5");
		// The intro camera moves 8 units a second along z: 1.5 s gives 12, to one decimal.
		Assert.Equal(8 * 1.5f, Camera.main.transform.position.z - start.z, 1);
		Assert.False(Shown("UI/Briefing1"));
		// The briefing appears between 1.5 s and 2.1 s. By 5.1 s control has passed: the play UI
		// replaces the intro UI camera, and radar, audio and camera follow are enabled.
		Do("wait 0.6");
		Assert.True(Shown("UI/Briefing1") && Shown("UI/IntroUICamera") && !Shown("UI/Touch"));
		Do("wait 3");
		Assert.True(Shown("UI/UICamera") && !Shown("UI/IntroUICamera") && Shown("UI/Touch") && !Manager.isActioncamera);
		Assert.True(Get<RadarSystem>("Player").enabled && Get<AudioSource>("Player").enabled && Camera.main.GetComponent<CameraSmoothFollow>().enabled);
		Assert.Equal(Camera.main.transform, Get<Transform>("Listener").parent);
	}

	[Fact]
	public void EscapeEndsTheIntroAtOnce()
	{
		Level(2, false);
		Do("key escape");
		Assert.True(!Manager.isActioncamera && Shown("UI/Touch") && !GlobalInfo.isPause);
	}

	[Fact]
	public void TheClockCountsDownInPlayOnlyAndFailsTheLevelAtZero()
	{
		Level(1, false);
		Do("wait 3");
		// The clock holds 02:00 through the intro. 10.05 s of play leaves 120 - 10.05 = 109.95 s,
		// shown as 01:49 because the seconds are cut, not rounded.
		Assert.Equal("02:00", Get<UILabel>("UI/Clock").text);
		Do("press skipClick", "wait 10.05");
		Assert.Equal("01:49", Get<UILabel>("UI/Clock").text);
		Do("press Pasue", "wait 5", "press Resume");
		Assert.Equal("01:49", Get<UILabel>("UI/Clock").text);
		// Leveltime[0] holds level 1's remaining seconds; setting it to 1 makes it run out within
		// the wait.
		Manager.Leveltime[0] = 1;
		Do("wait 4");
		Assert.Equal("00:00", Get<UILabel>("UI/Clock").text);
		Assert.True(Shown("UI/FailedTimeUp") && Time.timeScale == 0);
	}

	/// <summary>
	/// 600.5 gives 10:00 and 599.9 gives 09:59, so the fraction is dropped, and 670 gives 11:10.
	/// </summary>
	[Theory]
	[InlineData(600.5f, "10:00")]
	[InlineData(670f, "11:10")]
	[InlineData(599.9f, "09:59")]
	[InlineData(9.9f, "00:09")]
	public void TheClockShowsMinutesAndSecondsWithTwoDigits(float seconds, string shown)
	{
		Level(1, false);
		Manager.Leveltime[0] = seconds;
		Do("wait 0.02");
		Assert.Equal(shown, Get<UILabel>("UI/Clock").text);
	}

	[Fact]
	public void TheHealthBarFollowsTheHelicopterAndZeroSlowsTimeToTheFailScreen()
	{
		Level(1);
		Heli.myHeliHealth = 0.25f;
		Do("wait 0.02");
		Assert.Equal(0.25f, Get<UISlider>("UI/Health").value);
		Heli.myHeliHealth = 0;
		Do("wait 1");
		// At zero health, time slows without stopping and the touch controls hide. By 3 s the fail
		// screen shows, time stops and ad 3 is asked for.
		Assert.True(Time.timeScale > 0 && Time.timeScale < 1 && !Shown("UI/Failed") && !Shown("UI/Touch"));
		Do("wait 2");
		Assert.True(Shown("UI/Failed") && Time.timeScale == 0 && Ads.Contains("ShowAd(3)"));
	}

	[Theory]
	[InlineData(true, true, true, "FailedTimeUp")]
	[InlineData(false, true, true, "FailedShipArrived")]
	[InlineData(false, false, true, "FailedCivilianShot")]
	public void TimeUpWinsOverShipArrivalWhichWinsOverACivilianShot(bool timeUp, bool shipArrived, bool civilianShot, string screen)
	{
		Level(1);
		if (timeUp)
			Manager.Leveltime[0] = 0;
		GlobalInfo.isShipArrived = shipArrived;
		GlobalInfo.isPeopleshoot = civilianShot;
		Do("wait 3");
		Assert.True(Shown("UI/" + screen));
		Assert.Equal(1, new[] { "Failed", "FailedTimeUp", "FailedShipArrived", "FailedCivilianShot" }.Count(s => Shown("UI/" + s)));
	}

	[Fact]
	public void AMissionCompletesFiveSecondsAfterTheLastTargetAndSavesProgress()
	{
		Level(1);
		// Level writes saved progress 0, and winning level 1 sets levelnumber to 2 and saves 1.
		// The win screen must be absent at 4.9 s and shown by 5.1 s.
		Do("hit Truck 100", "wait 4.9");
		Assert.False(Shown("UI/MissionComplete"));
		Do("wait 0.2");
		Assert.True(Shown("UI/MissionComplete") && !Shown("Mission1") && Get<TweenAlpha>("UI/MissionComplete/Fade").to == 1);
		Assert.Equal(2, GlobalInfo.levelnumber);
		Assert.Equal(1, PlayerPrefs.GetInt("HelicopterMotorbike"));
	}

	[Fact]
	public void AfterLevelFourTheFinalScreenShowsAndTheLevelStaysFour()
	{
		Level(4);
		GameManager.childCount = 0;
		Do("wait 5.1");
		Assert.True(Shown("UI/GameComplete") && !Shown("UI/MissionComplete"));
		Assert.Equal(4, GlobalInfo.levelnumber);
		// After the last level, levelnumber stays 4 and the saved value stays 3, as Level(4) wrote
		// it.
		Assert.Equal(3, PlayerPrefs.GetInt("HelicopterMotorbike"));
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsTheSavedProgress()
	{
		Level(1);
		PlayerPrefs.SetInt("HelicopterMotorbike", 3);
		Do("hit Truck 100", "wait 5.1");
		// Winning level 1 must not lower progress already saved as 3.
		Assert.Equal(3, PlayerPrefs.GetInt("HelicopterMotorbike"));
	}

	[Fact]
	public void NextLevelResetsTheHelicopterAndReplaysTheIntro()
	{
		Level(1);
		Do("hit Truck 100", "wait 5.1");
		Heli.myHeliHealth = 0.5f;
		Do("press NextLevel");
		// NextLevel refills health, loads Mission2 at HeliSpot2 with two targets, restores time
		// scale 1, drops the fade component and plays the intro again.
		Assert.True(Heli.myHeliHealth == 1 && Shown("Mission2") && !Shown("UI/MissionComplete") && Shown("UI/IntroUICamera"));
		Assert.Equal(Get<Transform>("HeliSpot2").position, Get<Transform>("Player").position);
		Assert.True(GameManager.childCount == 2 && Manager.isActioncamera && Time.timeScale == 1);
		Assert.Null(Manager.nextsprite.GetComponent<TweenAlpha>());
		Do("wait 1");
		// Level 2's clock starts at 02:30 and does not run during the intro.
		Assert.Equal("02:30", Get<UILabel>("UI/Clock").text);
	}

	[Fact]
	public void PauseResumeReplayHomeAndTheBriefingSound()
	{
		Level(1);
		Do("key escape");
		// Pausing hides the HUD, stops time and asks for ad 2.
		Assert.True(Shown("UI/Paused") && !Shown("UI/HUD") && Time.timeScale == 0 && Ads.Contains("ShowAd(2)"));
		Do("press Resume");
		Assert.True(!Shown("UI/Paused") && Shown("UI/HUD") && Shown("UI/Touch") && Time.timeScale == 1);
		Do("press disablesound");
		Assert.False(Manager.brifinglabel[0].GetComponent<AudioSource>().enabled);
		GameManager before = Manager;
		Do("press Replay", "wait 0.05");
		// Replay builds a new GameManager, which starts in the intro camera.
		Assert.True(Manager != before && Manager.isActioncamera);
		Do("press ReturnHome");
		Assert.Equal("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void HeldButtonsFireTheBulletOverTheMissileUntilReleaseOrTheLevelsEnd()
	{
		Level(1);
		Do("press OnShellPress", "press OnMissilePress", "wait 0.5");
		// With both buttons held, the shell wins and no rocket flies; releasing the shell lets the
		// rocket fire.
		Assert.True(Shown("Shell(Clone)") && !Shown("Rocket(Clone)"));
		Do("press OnShellRelease", "wait 0.1");
		Assert.True(Shown("Rocket(Clone)"));
		Do("press OnMissileRelease", "wait 3.5");
		// Projectiles are gone within 3.5 s. With childCount 0 the level has ended, and a held
		// shell button fires nothing.
		Assert.False(Shown("Shell(Clone)") || Shown("Rocket(Clone)"));
		GameManager.childCount = 0;
		Do("press OnShellPress", "wait 3.5");
		Assert.False(Shown("Shell(Clone)"));
	}
}
