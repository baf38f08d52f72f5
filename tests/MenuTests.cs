/*
 * Checks the menu scene and the loader scenes by pressing named buttons. It then reads which UI
 * objects show, which ads ConsoliAds.Instance.asked recorded and what Application recorded. The
 * base constructor has already started the menu, so a test that changes GlobalInfo first starts it
 * again with Host.Start.
 */
using System.Linq;
using GlobalScripts;
using UnityEngine;
using Xunit;

// The menu scene, run by GUIController, and the loader scenes.
public class MenuTests : Game
{
	[Fact]
	public void OpeningTheMenuShowsTheIconsAndAsksForAds()
	{
		GlobalInfo.isSound = false;
		Host.Start();
		// With sound off at start, the sound icon shows off while music stays on, and the menu
		// asks for ad 0 and then the banner, in that order.
		Assert.True(Shown("UI/SoundOff") && !Shown("UI/SoundOn") && Shown("UI/MusicOn") && !Shown("UI/MusicOff"));
		Assert.Equal(new[] { "ShowAd(0)", "showAdmobBanner" }, Ads);
	}

	[Fact]
	public void PlayShowsTheLoadingScreenForFiveSecondsThenLevelSelect()
	{
		Do("press ClickPlay", "wait 4.9");
		Assert.True(Shown("UI/Loading") && !Shown("UI/MainMenu") && !Shown("UI/LevelSelect"));
		Assert.Contains("ShowAd(1)", Ads);
		Do("wait 0.2");
		Assert.True(Shown("UI/LevelSelect") && !Shown("UI/Loading"));
	}

	[Fact]
	public void OnlyAnUnlockedLevelLoadsAndTheBannerHidesEitherWay()
	{
		Do("press ClickPlay", "wait 5", "press ClickLevel 2");
		// Level 2 is expected to be locked here, so the scene stays MainScene, yet the banner
		// hides anyway. Level 1 goes through the Loading scene, which one step later loads the
		// city level with levelnumber 1.
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Contains("hideAdmobBanner", Ads);
		Do("press ClickLevel 1");
		Assert.Equal("Loading", Application.loadedLevelName);
		Do("wait 0.05");
		Assert.Equal("City Test scaled", Application.loadedLevelName);
		Assert.Equal(1, GlobalInfo.levelnumber);
	}

	[Fact]
	public void SavedProgressHidesTheLockImagesUpToIt()
	{
		PlayerPrefs.SetInt("HelicopterMotorbike", 2);
		Do("wait 0.05");
		// Saved progress 2 opens levels 1 to 3, so only the fourth lock image stays shown.
		Assert.Equal(new[] { false, false, false, true }, Get<GUIController>("GUI").lockImage.Select(l => l.activeSelf));
	}

	[Fact]
	public void BackExitNoYesAndEscapeNavigateTheMenu()
	{
		Do("key escape");
		Assert.True(Shown("UI/ExitMenu") && !Shown("UI/MainMenu"));
		Do("press ClickNo", "press ClickExit");
		Assert.True(Shown("UI/ExitMenu") && !Shown("UI/MainMenu"));
		Do("press ClickNo", "press ClickPlay", "key escape");
		Assert.True(Shown("UI/Loading") && !Shown("UI/ExitMenu"));
		Do("wait 5", "key escape");
		// After loading, escape on level select returns to the main menu, as ClickBack does.
		Assert.True(Shown("UI/MainMenu") && !Shown("UI/LevelSelect"));
		Do("press ClickPlay", "wait 5", "press ClickBack");
		Assert.True(Shown("UI/MainMenu") && !Shown("UI/LevelSelect"));
		Do("press ClickYes");
		Assert.Equal(new[] { "Quit" }, Application.asked);
	}

	[Fact]
	public void SoundTogglesTheListenerAndIconsAndMusicOnlyTheIcons()
	{
		Do("press ClickSound");
		Assert.True(AudioListener.volume == 0 && Shown("UI/SoundOff") && !Shown("UI/SoundOn"));
		Do("press ClickMusic");
		// Music changes only its icon and flag; the listener volume stays where sound left it.
		Assert.True(AudioListener.volume == 0 && Shown("UI/MusicOff") && !Shown("UI/MusicOn") && !GlobalInfo.isMusic);
		Do("press ClickSound");
		Assert.True(AudioListener.volume == 1 && Shown("UI/SoundOn") && GlobalInfo.isSound);
	}

	[Fact]
	public void MoreRateAndPrivacyOpenTheirAddresses()
	{
		Do("press ClickMore", "press ClickRate", "press PrivacyPolicy");
		// Each of the three buttons opens its own http address.
		Assert.Equal(3, Application.asked.Distinct().Count(a => a.StartsWith("OpenURL http")));
	}

	[Fact]
	public void TheLoaderScenesLoadTheMenuAndTheLevel()
	{
		Assert.Equal("MainScene", Application.loadedLevelName);
		GlobalInfo.levelnumber = 1;
		Application.LoadLevel("Loading");
		Do("wait 0.05");
		Assert.Equal("City Test scaled", Application.loadedLevelName);
	}
}
