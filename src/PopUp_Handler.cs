/*
 * Drives the play screen's pop-up panels. Each panel is shown by scaling it from 0 to 1 and hidden
 * by scaling it back to 0 over 0.25 seconds with iTween. Opening the pause or exit panel clears
 * the static TimeController.isClockEnable flag so the level timer stops, and closing either panel
 * sets the flag again. The level-complete buttons hide that panel, change the level counters on
 * DDOL.instance and reload the active scene, while the exit and rating buttons load the Home
 * scene. Click and level sounds play through the shared SoundController instance's AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class PopUp_Handler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other scripts can open pop-ups without a reference;
    /// a newer instance replaces it.
    /// </summary>
    public static PopUp_Handler instance;
    public GameObject Pause_Continue_button;
    [Header("Play Screen POP UP's")]
    public GameObject Pause;
    public GameObject GameExit;
    public GameObject LevelComplete;
    public GameObject Purchase_Hint;
    public GameObject Rateus;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        // Escape is also the Android back key; pressing it stops the timer and opens the exit
        // panel, even if that panel is already open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
            TimeController.isClockEnable = false;
            iTween.ScaleTo(GameExit, iTween.Hash("x", 1, "y", 1, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
        }
    }

    public void Pause_Button()
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
        TimeController.isClockEnable = false;
        // Starts the continue button's pulse before scaling the pause panel in.
        StartCoroutine(Pause_Continue_Animation_1());
        iTween.ScaleTo(Pause, iTween.Hash("x", 1, "y", 1, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }

    public void Pause_Button_Continue()
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
        TimeController.isClockEnable = true;
        iTween.ScaleTo(Pause, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }
    public void GameExit_Yes_Button()
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
        Home();
    }
    public void GameExit_No_Button()
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
        TimeController.isClockEnable = true;
        iTween.ScaleTo(GameExit, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }
    /// <summary>
    /// Shrinks the continue button to 0.9 over 0.8 seconds, then starts the second coroutine, which
    /// grows it back to 1 and starts this one again, so the button pulses until the object is
    /// disabled or destroyed.
    /// </summary>
    IEnumerator Pause_Continue_Animation_1()
    {
        iTween.ScaleTo(Pause_Continue_button, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.8f, "easetype", iTween.EaseType.easeInExpo));
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(Pause_Continue_Animation_2());
    }
    IEnumerator Pause_Continue_Animation_2()
    {
        iTween.ScaleTo(Pause_Continue_button, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.easeInExpo));
        yield return new WaitForSeconds(0.8f);
        StartCoroutine(Pause_Continue_Animation_1());
    }
    public void Level_Complete()
    {
        // The interstitial ad is requested before the level-complete sound and panel.
        OPEN_ADS();
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.LevelComplete);
        iTween.ScaleTo(LevelComplete, iTween.Hash("x", 1, "y", 1, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }

    public void Purchase_HInt()
    {
        iTween.ScaleTo(Purchase_Hint, iTween.Hash("x", 1, "y", 1, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }

    public void Reward_Button()
    {
        iTween.ScaleTo(Purchase_Hint, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
        // The hint offer closes before the AdmobController is asked for a rewarded video.
        AdmobController.instance.ShowRewardBasedVideo();
    }
    public void Purchase_HInt_Close()
    {
        iTween.ScaleTo(Purchase_Hint, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }
    public void Rate_Us()
    {
        iTween.ScaleTo(Rateus, iTween.Hash("x", 1, "y", 1, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }
    public void Rate_Us_Close()
    {
        Home();
    }
    public void Rate_Btn()
    {
        Rate_Us_Close();
        // Application.identifier is the app's package name, so this opens its store page;
        // LoadScene finishes only in a later frame, so this line and the PlayerPrefs save still
        // run after Rate_Us_Close.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        PlayerPrefs.SetInt("Rated", 1);
        PlayerPrefs.Save();
        Home();
    }

    IEnumerator WaitOneSecond()
    {
        yield return new WaitForSeconds(1f);
    }

    public void Level_Complete_AnyButton_Click()
    {
        // Next_Button and Restart_Current_Level_Button call this first, so the flag is cleared and
        // the panel hidden before the reload.
        Check_GameComplete.isCompletePopUpShow = false;
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
        iTween.ScaleTo(LevelComplete, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "easetype", iTween.EaseType.easeInExpo));
    }
    public void Next_Button()
    {
        Level_Complete_AnyButton_Click();
        // Both the overall level and the per-world counter advance by one, then the reload
        // rebuilds the scene for the new level.
        DDOL.instance.CurrentLevel = DDOL.instance.CurrentLevel + 1;
        DDOL.instance.CurrentLevel_World = DDOL.instance.CurrentLevel_World + 1;
        Debug.Log("<color=red> Current Level:: </color>" + DDOL.instance.CurrentLevel);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Restart_Current_Level_Button()
    {
        Level_Complete_AnyButton_Click();
        // Adding and then subtracting one leaves CurrentLevel as it was, so the reload replays the
        // same level.
        DDOL.instance.CurrentLevel = DDOL.instance.CurrentLevel + 1;
        DDOL.instance.CurrentLevel = DDOL.instance.CurrentLevel - 1;
        Debug.Log("<color=red> Current Level:: </color>" + DDOL.instance.CurrentLevel);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Home()
    {
        // Loads by name, so a scene called Home must be in the build.
        SceneManager.LoadScene("Home");
    }
    private void OPEN_ADS()
    {
        AdmobController.instance.ShowInterstitial();
    }
}
