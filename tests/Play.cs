using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as a first launch of the game on Home, and plays it as a user does.</summary>
public abstract class Play
{
    static Play() => Scenes.Register();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        TimeController.isClockEnable = false;
        Check_GameComplete.isCompletePopUpShow = false;
        UnityPurchasing.testPurchasesPay = false;
        Host.Log.Clear();
        Launch();
    }

    /// <summary>Starts the game again on Home, with what is saved.</summary>
    protected static void Launch()
    {
        Host.Start("Home");
        Host.Frame();
    }

    /// <summary>Saves progress as if the given levels had been reached, then launches again.</summary>
    protected static void Reached(params (int world, int level)[] reached)
    {
        foreach (var (world, level) in reached)
        {
            PlayerPrefs.SetInt("World" + world, 1);
            PlayerPrefs.SetInt("CurrentLevel" + world, level);
        }
        Launch();
    }

    protected static void OpenLevel(int world, int level)
    {
        Host.Tap("Canvas/World" + world);
        Host.Tap("Canvas/Levels" + world + "/Level" + level);
        Host.Frame();
    }

    /// <summary>Waits out a popup's opening, taps one of its buttons and runs the frame a load needs.</summary>
    protected static void TapOnPopup(string path)
    {
        Host.Wait(0.3f);
        Host.Tap(path);
        Host.Frame();
    }

    protected static string Line(string path) => Host.Screen(path).Split('\n')[0].TrimEnd();

    protected static string Text(string path) => Host.At(path).GetComponent<Text>()?.text ?? Host.At(path).GetComponent<TMP_Text>().text;

    protected static bool Shown(string path) => Host.Screen(path) != "";

    protected static List<GameObject> Cards(int layer) =>
        Host.At("Canvas/Layer" + layer)?.transform.Cast<Transform>().Select(t => t.gameObject).ToList() ?? new List<GameObject>();

    protected static int CardsLeft() => Cards(1).Count + Cards(2).Count + Cards(3).Count;

    /// <summary>Two free cards with the same emoji on the top layer.</summary>
    protected static (string, string) FreePair()
    {
        for (int layer = 3; layer >= 1; layer--)
        {
            var cards = Cards(layer);
            if (cards.Count == 0) continue;
            var second = cards.First(c => c != cards[0] && c.tag == cards[0].tag);
            return ("Canvas/Layer" + layer + "/" + cards[0].name, "Canvas/Layer" + layer + "/" + second.name);
        }
        return default;
    }

    /// <summary>Picks a pair, the second card once the first is in the middle, and waits out the merge.</summary>
    protected static void PlayPair()
    {
        var (first, second) = FreePair();
        Host.Tap(first);
        Host.Wait(2.1f);
        Host.Tap(second);
        for (int i = 0; i < 500 && DeckObject.instance.MergeTemp.Count > 0; i++) Host.Frame();
    }

    /// <summary>Plays pairs until keep cards are left.</summary>
    protected static void PlayLevel(int keep = 0)
    {
        for (int pairs = 0; pairs < 30 && CardsLeft() > keep; pairs++) PlayPair();
    }

    protected static void WaitForClock(string time)
    {
        while (string.CompareOrdinal(Text("Canvas/Timer"), time) < 0) Host.Wait(1);
    }

    protected static void NoErrors() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
}
