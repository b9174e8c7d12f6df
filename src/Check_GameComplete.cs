/*
 * Tracks the cards on three stacked layers and runs the level-complete sequence once all three
 * layer parents are empty. DeckObject calls Check_Available_cards after building the cards. That
 * call assigns each stack a Unity layer, stores the cards, and looks up each card's position by
 * its numeric name, then checks for completion. On completion, Check_LevelComplete shows the
 * popup, stops the clock, and saves the finish time and best time as mm:ss. It then unlocks the
 * next level or world, derives a star count from the time, and starts a coroutine that saves and
 * reveals the stars. Progress is shared through PlayerPrefs keys and static instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Check_GameComplete : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so callers must not use it before this object has woken.
    /// </summary>
    public static Check_GameComplete instance = null;

    /// <summary>
    /// Each call to Check_Available_cards appends to these lists without clearing them.
    /// </summary>
    public List<GameObject> All_Available_Cards_on_layer_1 = new List<GameObject>();
    public List<GameObject> All_Available_Cards_on_layer_2 = new List<GameObject>();
    public List<GameObject> All_Available_Cards_on_layer_3 = new List<GameObject>();

    public Transform layer1Cards;
    public Transform layer2Cards;
    public Transform layer3Cards;

    /// <summary>
    /// Index k lines up with index k of the matching card list.
    /// </summary>
    public List<Vector3> All_Available_Cards_on_layer_1_POSITION = new List<Vector3>();
    public List<Vector3> All_Available_Cards_on_layer_2_POSITION = new List<Vector3>();
    public List<Vector3> All_Available_Cards_on_layer_3_POSITION = new List<Vector3>();

    [Header("Level Complete Item's")]
    public Text CompletePOPUP_FinishTime;
    public Text BestTime;

    private int starValue;
    public GameObject[] stars;

    /// <summary>
    /// Static, so its value outlives the scene; it is only set to true here.
    /// </summary>
    public static bool isCompletePopUpShow;

    void Awake()
    {
        instance = this;
    }


    public  void Check_Available_cards()
    {
        foreach (Transform child in layer1Cards)
        {
            // Each stack gets its own Unity layer: 5, 8 and 11.
            child.gameObject.layer = 5;
            All_Available_Cards_on_layer_1.Add(child.gameObject);
        }

        foreach (Transform child in layer2Cards)
        {
            child.gameObject.layer = 8;
            All_Available_Cards_on_layer_2.Add(child.gameObject);
        }

        foreach (Transform child in layer3Cards)
        {
            child.gameObject.layer = 11;
            All_Available_Cards_on_layer_3.Add(child.gameObject);
        }

        foreach (GameObject item in All_Available_Cards_on_layer_1)
        {
            // A card's name is its position index as set by DeckObject. A card named "4" gets
            // Parent1_Temp[4]. A non-numeric child name makes int.Parse throw.
            All_Available_Cards_on_layer_1_POSITION.Add(DeckObject.instance.Parent1_Temp[int.Parse(item.name)]);
        }

        foreach (GameObject item in All_Available_Cards_on_layer_2)
        {
            All_Available_Cards_on_layer_2_POSITION.Add(DeckObject.instance.Parent2_Temp[int.Parse(item.name)]);
        }

        foreach (GameObject item in All_Available_Cards_on_layer_3)
        {
            All_Available_Cards_on_layer_3_POSITION.Add(DeckObject.instance.Parent3_Temp[int.Parse(item.name)]);
        }

        // Completion is checked right away, so a level with no cards at all completes immediately.
        Check_LevelComplete();
    }

    void Check_LevelComplete()
    {
        // Completion is judged by the layer parents' child counts, not by the stored lists.
        if (layer1Cards.childCount == 0 && layer2Cards.childCount == 0 && layer3Cards.childCount == 0)
        {
            PopUp_Handler.instance.Level_Complete();

            //Disable Clock 
            TimeController.isClockEnable = false;

            isCompletePopUpShow = true;
            Level_Star_Controller.instance.Start();

            // The save runs before the best-time text is built, so the best time shown already
            // includes this run.
            Save_TimeData(DDOL.instance.CurrentWorld, DDOL.instance.CurrentLevel_World, TimeController.instance.mins, TimeController.instance.secs);

            // Minutes under ten get a leading zero. 1 min 5 s shows "01:05", 10 min 5 s "10:05".
            if (TimeController.instance.mins < 10)
            {
                if (TimeController.instance.secs < 10)
                    CompletePOPUP_FinishTime.text = "0" + TimeController.instance.mins + ":" + "0" + TimeController.instance.secs;
                else
                    CompletePOPUP_FinishTime.text = "0" + TimeController.instance.mins + ":" + TimeController.instance.secs;
            }
            else if (TimeController.instance.secs < 10)
                CompletePOPUP_FinishTime.text = TimeController.instance.mins + ":" + "0" + TimeController.instance.secs;
            else
                CompletePOPUP_FinishTime.text = TimeController.instance.mins + ":" + TimeController.instance.secs;

            // The best-time keys are not tied to a world or level, so this shows one best time
            // shared by all levels.
            if(PlayerPrefs.GetInt("BesttimeMin") < 10)
            {
                if (PlayerPrefs.GetInt("BesttimeSec") < 10)
                    BestTime.text = "0" + PlayerPrefs.GetInt("BesttimeMin") + ":" + "0" + PlayerPrefs.GetInt("BesttimeSec");
                else
                    BestTime.text = "0" + PlayerPrefs.GetInt("BesttimeMin") + ":" + PlayerPrefs.GetInt("BesttimeSec");



            }
            else if (PlayerPrefs.GetInt("BesttimeSec") < 10)
                BestTime.text = PlayerPrefs.GetInt("BesttimeMin") + ":" + "0" + PlayerPrefs.GetInt("BesttimeSec");
            else
                BestTime.text = PlayerPrefs.GetInt("BesttimeMin") + ":" + PlayerPrefs.GetInt("BesttimeSec");


            // Unlocking happens only when the level played is at or beyond the furthest unlocked
            // level of its world. If "CurrentLevel2" is 5, finishing level 5 of world 2 stores 6,
            // while replaying level 3 changes nothing. A missing key reads as 0.
            if (DDOL.instance.CurrentLevel_World >= PlayerPrefs.GetInt("CurrentLevel" + DDOL.instance.CurrentWorld))
            {
                // The plain key tracks the next overall level; the per-world key tracks the next
                // level inside the world.
                PlayerPrefs.SetInt("CurrentLevel", DDOL.instance.CurrentLevel + 1);
                PlayerPrefs.SetInt("CurrentLevel" + DDOL.instance.CurrentWorld, DDOL.instance.CurrentLevel_World + 1);

                // Finishing one of these overall level numbers opens the next world.
                if (DDOL.instance.CurrentLevel == 12 || DDOL.instance.CurrentLevel == 22 ||
                    DDOL.instance.CurrentLevel == 32 || DDOL.instance.CurrentLevel == 44 ||
                    DDOL.instance.CurrentLevel == 56 || DDOL.instance.CurrentLevel == 67 ||
                    DDOL.instance.CurrentLevel == 79)
                {
                    DDOL.isWorldOpen = true;
                    // Marks the next world open and starts it at its first level.
                    PlayerPrefs.SetInt("World" + (DDOL.instance.CurrentWorld + 1), 1);
                    PlayerPrefs.SetInt("CurrentLevel" + (DDOL.instance.CurrentWorld + 1), 1);
                    // LoadScene takes effect after this frame, so the star code below still
                    // starts, and it saves the stars before its first wait.
                    SceneManager.LoadScene(0);
                }
            }

            // Star bands are whole minutes, and levels above 20 get one extra minute per band. At
            // 2:40, level 25 earns 3 stars, since minute 2 passes the "<= 2" test, while level 10
            // earns 2, since it fails "<= 1" and passes "<= 2".
            int minute = TimeController.instance.mins;
            int sec = TimeController.instance.secs;

            if (DDOL.instance.CurrentLevel > 20)
            {
                if (minute <= 2 && sec < 60)
                {
                    Debug.Log("3 star");
                    starValue = 3;
                }
                else if (minute <= 3 && sec < 60)
                {
                    Debug.Log("2 star");
                    starValue = 2;
                }
                else if (minute >= 4)
                {
                    Debug.Log("1 star");
                    starValue = 1;
                }
            }
            else
            {
                if (minute <= 1 && sec < 60)
                {
                    Debug.Log("3 star");
                    starValue = 3;
                }
                else if (minute <= 2 && sec < 60)
                {
                    Debug.Log("2 star");
                    starValue = 2;
                }
                else if (minute >= 3)
                {
                    Debug.Log("1 star");
                    starValue = 1;
                }
            }


            Debug.Log("<color=red> starValue :: </color>" + starValue);

            // The coroutine runs up to its first wait immediately, so the star count is saved
            // during this call.
            StartCoroutine(Enable_Star_in_CompletePopUp());
        }
    }

    /// <summary>
    /// World and level are joined as text. World 2, level 3 gives key "23timeIS".
    /// </summary>
    void Save_TimeData(int world, int level , int min, int sec)
    {
        // Stores the finish time as a zero-padded "mm:ss" string under the world-and-level key,
        // for example 3 min 7 s as "03:07".
        if (min < 10)
        {
            if (sec < 10)
            {
                PlayerPrefs.SetString("" + world + level + "timeIS", "0" + min + ":" + "0" + sec);
            }
            else
            {
                PlayerPrefs.SetString("" + world + level + "timeIS", "0" + min + ":" + sec);
            }
        }
        else if (sec < 10)
        {
            PlayerPrefs.SetString("" + world + level + "timeIS", min + ":" + "0" + sec);
        }
        else
        {
            PlayerPrefs.SetString("" + world + level + "timeIS",min + ":" + sec);
        }
        Debug.Log("Time Saved Successfully for level " + level);

        // On the first completion ever, the "BestTime" flag is absent, so this run becomes the
        // best time whatever it is. The flag only records that a best time exists.
        if (!PlayerPrefs.HasKey("BestTime"))
        {
            SaveBestTime(min, sec);
            PlayerPrefs.SetInt("BestTime", 1);
        }

        // Compares total seconds: 1:50 (110 s) replaces 2:05 (125 s). A tie keeps the stored best.
        if (min * 60 + sec < PlayerPrefs.GetInt("BesttimeMin") * 60 + PlayerPrefs.GetInt("BesttimeSec"))
        {
            SaveBestTime(min, sec);
        }
    }

    void Save_StarData(int world, int levelNo, int StarCount)
    {
        // Uses the same key pattern that Enable_Star_in_CompletePopUp reads back, ending in
        // "starIS".
        PlayerPrefs.SetInt("" + world +  levelNo + "starIS", StarCount);

        Debug.Log("Star Saved Successfully for level " + levelNo);
    }

    /// <summary>
    /// First stores the count, only if it beats the saved one, so a scene load during the reveal
    /// cannot lose it. Then reveals stars 0.5 s apart, so stars needs at least three entries.
    /// </summary>
    IEnumerator Enable_Star_in_CompletePopUp()
    {
        // A missing key reads as 0, so the first completion with any stars always saves.
        int get_star = PlayerPrefs.GetInt("" + DDOL.instance.CurrentWorld + DDOL.instance.CurrentLevel_World + "starIS");
        if (get_star < starValue)
        {
            Save_StarData(DDOL.instance.CurrentWorld, DDOL.instance.CurrentLevel_World, starValue);
        }

        // Reveals starValue stars in order; a starValue of 0 reveals none.
        for (int i = 0; i < starValue; i++)
        {
            stars[i].SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }

    }

    void SaveBestTime(int min, int sec)
    {
        // Minutes and seconds are kept as two separate int keys shared across all levels.
        PlayerPrefs.SetInt("BesttimeMin", min);
        PlayerPrefs.SetInt("BesttimeSec", sec);
    }

}
