/*
 * Runs the in-level clock and shows the current level number. Start waits three seconds before
 * setting the static isClockEnable flag, which PopUp_Handler clears and sets to stop and resume
 * the clock. While the flag is set, Update starts one Wait coroutine at a time, guarded by the
 * clock field. As a result, the elapsed time rises by one about every second and is shown as
 * minutes and seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class TimeController : MonoBehaviour
{
    public static TimeController instance = null;

    public float time;
    public TextMeshProUGUI text;

    public TextMeshProUGUI CurrentLevel;

	bool clock;

    public int mins = 0;
    public int secs = 0;


    internal static float unscaledDeltaTime;
    internal static float deltaTime;
    public static bool isClockEnable = false;

    private void Awake()
    {
        instance = this;
    }
   
    public void Start()
    {
        StartCoroutine(wait3Sec());

        // Converts the overall level to its number within its range by subtracting the previous
        // range's last level; for example, 15 falls in 13 to 22 and shows Level : 3, while levels
        // above 81 leave the text unchanged.
        if (DDOL.instance.CurrentLevel <= 12)
        {
            CurrentLevel.text = "Level : " + DDOL.instance.CurrentLevel;
        }
        else if (DDOL.instance.CurrentLevel <= 22)
        {
            CurrentLevel.text = "Level : " + (DDOL.instance.CurrentLevel - 12);
        }
        else if (DDOL.instance.CurrentLevel <= 32)
        {
            CurrentLevel.text = "Level : " + (DDOL.instance.CurrentLevel - 22);
        }
        else if (DDOL.instance.CurrentLevel <= 44)
        {
            CurrentLevel.text = "Level : " + (DDOL.instance.CurrentLevel - 32);
        }
        else if (DDOL.instance.CurrentLevel <= 56)
        {
            CurrentLevel.text = "Level : " + (DDOL.instance.CurrentLevel - 44);
        }
        else if (DDOL.instance.CurrentLevel <= 67)
        {
            CurrentLevel.text = "Level : " + (DDOL.instance.CurrentLevel - 56);
        }
        else if (DDOL.instance.CurrentLevel <= 81)
        {
            CurrentLevel.text = "Level : " + (DDOL.instance.CurrentLevel - 67);
        }
    }
    IEnumerator wait3Sec()
    {
        yield return new WaitForSeconds(3);
        isClockEnable = true;   
    }
    void Update()
    {
        if (!clock && isClockEnable)
        {
            clock = true;
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
	{
        // The second is counted when the wait begins, so the display changes as soon as the clock
        // is enabled.
        time++;
		UpdateTimer();
		yield return new WaitForSeconds(1);
		clock = false;
	}
	
	private void UpdateTimer()
	{
        // For example, time 75 gives mins 1 and secs 15, shown as 01:15.
        mins = Mathf.FloorToInt(time / 60F);
        secs = Mathf.FloorToInt(time % 60F);

        text.text = mins.ToString("00") + ":" + secs.ToString("00");
	}   
}
