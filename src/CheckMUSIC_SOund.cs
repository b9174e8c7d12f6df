/*
 * Applies the saved on/off settings for sound effects and music when the scene starts, and lets UI
 * buttons toggle them. Start reads the "Sound" and "Music" keys from PlayerPrefs. A value of 0
 * mutes the matching AudioSource and shows its "off" marker. Any other value sets the volume to 1
 * and hides the marker. The toggle methods treat the marker's active state as the current setting,
 * flip it, and save the resulting volume as 0 or 1.
 */
using UnityEngine;


public class CheckMUSIC_SOund : MonoBehaviour
{
    public Transform music_off;
    public Transform sound_off;

    private void Awake()
    { 
        
    }
   
    void Start()
    {
        // A missing key reads as 0, so sound effects stay muted until a value has been saved.
        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundController.Instance.GetComponent<AudioSource>().volume = 0;
            sound_off.gameObject.SetActive(true);
        }
        else
        {
            SoundController.Instance.GetComponent<AudioSource>().volume = 1;
            sound_off.gameObject.SetActive(false) ;
        }

        if (PlayerPrefs.GetInt("Music") == 0) //music
        {
            // The music source is found by object name each time, so the scene must contain an
            // object named "Music" with an AudioSource.
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 0;
            music_off.gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 1;
            music_off.gameObject.SetActive(false);
        }

    }

  

    public void SoundOff(GameObject Off)
    {
        if(!Off.activeSelf)
        {
            SoundController.Instance.GetComponent<AudioSource>().volume = 0;
            Off.SetActive(true);
        }
        else
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
            SoundController.Instance.GetComponent<AudioSource>().volume = 1;
            Off.SetActive(false);
        }
        // Volume is only ever set to 0 or 1 here, so the int cast stores exactly 0 or 1.
        PlayerPrefs.SetInt("Sound", (int)SoundController.Instance.GetComponent<AudioSource>().volume);
        PlayerPrefs.Save();
    }

    public void MusicOff(GameObject Off)
    {
        if (!Off.activeSelf)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 0;
            Off.SetActive(true);
        }
        else
        {
            // The click plays through the sound-effects source, so whether it is heard depends on
            // the sound setting, not the music setting.
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
            GameObject.Find("Music").GetComponent<AudioSource>().volume = 1;
            Off.SetActive(false);
        }
        PlayerPrefs.SetInt("Music", (int)GameObject.Find("Music").GetComponent<AudioSource>().volume);
        PlayerPrefs.Save();
    }
}
