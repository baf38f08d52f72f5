/*
 * Runs the main menu. It swaps panels, shows on or off icons for the global sound and music flags,
 * hides lock images up to the saved progress, and shows ads. ismain blocks Escape while the
 * loading panel is up. isnative decides whether Escape opens the exit menu or goes from level
 * select back to the main menu. Play shows the loading panel for five seconds and then calls
 * ShowLevelSelect by name.
 */
using System;
using UnityEngine;
using GlobalScripts;

public class GUIController : MonoBehaviour {

    public GameObject MainMenu;
    public GameObject ExitMenu;
    public GameObject LevelSelect;
    public GameObject LoadingMenu;
    public GameObject[] lockImage;
    private bool ismain = true;
    private bool isnative = true;
    public GameObject soundf;
    public GameObject soundt;
    public GameObject musicf;
    public GameObject musict;

    /// <summary>
    /// Start only syncs the icons and never sets AudioListener.volume, so the volume keeps its
    /// current value.
    /// </summary>
    void Start()
    {
        if (GlobalInfo.isSound)
        {
            soundt.SetActive(true);
            soundf.SetActive(false);
        }
        else
        {
            soundt.SetActive(false);
            soundf.SetActive(true);
        }
        if (GlobalInfo.isMusic)
        {
            musict.SetActive(true);
            musicf.SetActive(false);
        }
        else
        {
            musict.SetActive(false);
            musicf.SetActive(true);
        }
        ConsoliAds.Instance.ShowAd(0);
        ConsoliAds.Instance.showAdmobBanner();
    }

	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape) && ismain)
        {
            if (isnative)
            {
                ExitMenu.SetActive(true);
                LevelSelect.SetActive(false);
                MainMenu.SetActive(false);
            }
            else
            {
                ExitMenu.SetActive(false);
                LevelSelect.SetActive(false);
                MainMenu.SetActive(true);
                isnative = true;
            }
        }
        // On each frame this hides lock images for indices up to the saved value plus one, so a
        // saved 2 clears indices 0–2. lockImage must be at least that long.
        for (int i = 0; i < PlayerPrefs.GetInt("HelicopterMotorbike") + 1; i++)
        {
            lockImage[i].SetActive(false);
        }
	}

    public void ClickPlay()
    {
        MainMenu.SetActive(false);
        LoadingMenu.SetActive(true);
        ismain = false;
        isnative = false;
        // Invoke finds the method by its name string, so renaming ShowLevelSelect breaks this call
        // with no compile error.
        Invoke("ShowLevelSelect",5.0f);
        ConsoliAds.Instance.ShowAd(1);

    }

    /// <summary>
    /// isnative stays false here, so Escape from level select returns to the main menu rather than
    /// opening exit.
    /// </summary>
    public void ShowLevelSelect()
    {
        LoadingMenu.SetActive(false);
        LevelSelect.SetActive(true);
        ismain = true;
    }

    public void ClickExit()
    {
        MainMenu.SetActive(false);
        ExitMenu.SetActive(true);
    }

    public void ClickBack()
    {
        LevelSelect.SetActive(false);
        MainMenu.SetActive(true);
        isnative = true;
    }

    public void ClickYes()
    {
        Application.Quit();
    }

    public void ClickNo()
    {
        ExitMenu.SetActive(false);
        MainMenu.SetActive(true);
    }

    public void ClickSound()
    {
        GlobalInfo.isSound = !GlobalInfo.isSound;
        if (GlobalInfo.isSound)
        {
            AudioListener.volume = 1;
            soundt.SetActive(true);
            soundf.SetActive(false);
        }
        else
        {
            AudioListener.volume = 0;
            soundt.SetActive(false);
            soundf.SetActive(true);
        }

    }


    public void ClickLevel(UIButton uibutton)
    {
        // The button's object name must parse as an integer, or Convert.ToInt32 throws.
        GlobalInfo.levelnumber = Convert.ToInt32(uibutton.name);
        // This uses the same unlock rule as the lock images: with a saved 2, levels 1–3 load.
        // Higher levels do nothing, but the banner is still hidden.
        if (PlayerPrefs.GetInt("HelicopterMotorbike") + 1 >= GlobalInfo.levelnumber)
        {
            Application.LoadLevel("Loading");
        }
        ConsoliAds.Instance.hideAdmobBanner();
    }

    public void ClickMusic()
    {
        // Unlike ClickSound, this changes only the flag and icons, not any volume.
        GlobalInfo.isMusic = !GlobalInfo.isMusic;
        if (GlobalInfo.isMusic)
        {
            musict.SetActive(true);
            musicf.SetActive(false);
        }
        else
        {
            musict.SetActive(false);
            musicf.SetActive(true);
        }

    }

    public void ClickMore()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void ClickRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.vallanor.motorivals.helichase.ontherun");
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://www.selrorio.com/privacy-policy.php");
    }
}
