/*
 * Plays levels through the Play helpers: each test reaches a level from Home, acts on it with
 * taps, waits and key presses, then checks the screen, the log, saved preferences and the static
 * flags and singletons the level scripts share. Waits are seconds of game time passed to
 * Host.Wait, so each marks how long an animation, popup or the clock needs. Cases cover dealing,
 * picking and merging pairs, undo, shuffle, hints, the clock, completing a level, and leaving by
 * Next, Restart, Home, Escape and the rate popup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void OpeningALevelShowsAnInterstitialAndItsNumberInTheWorld()
    {
        Reached((2, 3));
        OpenLevel(2, 3);
        // Opening a level logs an interstitial and loads Main; the label shows 3, the level within
        // its world, while DDOL.instance.CurrentLevel holds 15.
        Assert.Contains("Ad: interstitial shown", Host.Log);
        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("Level : 3", Text("Canvas/LevelLabel"));
        Assert.Equal(15, DDOL.instance.CurrentLevel);
        NoErrors();
    }

    /// <summary>
    /// Each row gives a level and its card counts on layers 1 to 3; an absent layer counts 0, since
    /// Cards then returns an empty list.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 4, 0, 0)]
    [InlineData(1, 4, 10, 10, 0)]
    [InlineData(2, 2, 6, 6, 6)]
    public void LevelsDealOneTwoOrThreeLayersOfPairs(int world, int level, int first, int second, int third)
    {
        Reached((world, level));
        OpenLevel(world, level);
        Assert.Equal(new[] { first, second, third }, new[] { Cards(1).Count, Cards(2).Count, Cards(3).Count });
        // Each tag occurs an even number of times on every layer, so each layer can be cleared in
        // pairs.
        foreach (var layer in new[] { 1, 2, 3 })
            Assert.All(Cards(layer).GroupBy(c => c.tag), g => Assert.Equal(0, g.Count() % 2));
        // A layer 1 card's screen line ends with a sprite named as its tag.
        Assert.All(Cards(1), c => Assert.Equal(c.tag, Line("Canvas/Layer1/" + c.name).Split(' ').Last()));
        NoErrors();
    }

    [Fact]
    public void APickedPairGoesToTheMiddleMergesAndFliesOff()
    {
        PlayerPrefs.SetInt("Sound", 1);
        OpenLevel(1, 1);
        // The second card is held as an object because it is moved under Canvas/Done and its path
        // changes.
        var (first, second) = FreePair();
        var card = Host.At(second);
        Host.Tap(first);
        // After 2.1 seconds the first card sits in the middle at (-90, -650), and Undo is disabled
        // while it waits there alone.
        Host.Wait(2.1f);
        Assert.StartsWith(first.Split('/').Last() + " (-90, -650)", Line(first));
        Assert.Equal("[disabled]", Line("Canvas/Undo").Split(' ').Last());
        Host.Tap(second);
        Assert.Same(card.GetComponent<Extra>(), MoveMathcedCard.instance.GetComponent<Selected_Card>().getSelected());
        Host.Wait(1);
        Assert.True(Shown("Canvas/MergeParticle") || Shown("Canvas/GreenParticle"));
        Host.Wait(5);
        // Level 1-1 deals 4 cards on layer 1, so one merged pair leaves 2; the merged card ends
        // under Canvas/Done at (90, 825).
        Assert.Equal(2, Cards(1).Count);
        Assert.Same(Host.At("Canvas/Done"), card.transform.parent.gameObject);
        Assert.StartsWith(card.name + " (90, 825)", Line("Canvas/Done/" + card.name));
        // With sound on, the two picks log click_Card and the flight logs goUpside_Card, in that
        // order, and Undo is enabled again.
        Assert.Equal(new[] { "Sound: click_Card", "Sound: click_Card", "Sound: goUpside_Card" }, Host.Log.Where(l => l.StartsWith("Sound")));
        Assert.Equal("Undo (-300, -900)", Line("Canvas/Undo"));
        NoErrors();
    }

    [Fact]
    public void UndoPutsTheLastPairBackAndTheLevelPlaysOn()
    {
        Reached((1, 2));
        // Level 1-2 deals 6 cards on layer 1: two pairs leave 2, and one undo puts a pair back,
        // giving 4.
        OpenLevel(1, 2);
        PlayPair();
        PlayPair();
        Assert.Equal(2, Cards(1).Count);
        Host.Tap("Canvas/Undo");
        Host.Wait(1.5f);
        Assert.Equal(4, Cards(1).Count);
        Assert.Equal(2, MoveMathcedCard.instance.All_Matched_Card_History.Count);
        // Undo is disabled after one use; PlayLevel then clears the rest and the complete popup
        // opens.
        Assert.Equal("Undo (-300, -900) [disabled]", Line("Canvas/Undo"));
        PlayLevel();
        Host.Wait(0.3f);
        Assert.True(Shown("Canvas/CompletePopup"));
        NoErrors();
    }

    [Fact]
    public void ShuffleMovesTheCardsAmongTheirLayersPlaces()
    {
        Reached((1, 4));
        OpenLevel(1, 4);
        // Sorted by x then y, the places before and after must match, so cards only swap existing
        // spots; in deal order they must differ.
        var places = Cards(1).Select(c => c.transform.localPosition).ToList();
        Host.Tap("Canvas/Shuffle");
        Host.Wait(1.1f);
        var now = Cards(1).Select(c => c.transform.localPosition).ToList();
        Assert.Equal(places.OrderBy(p => p.x).ThenBy(p => p.y), now.OrderBy(p => p.x).ThenBy(p => p.y));
        Assert.NotEqual(places, now);
        Assert.Equal(10, Cards(2).Count);
        NoErrors();
    }

    [Fact]
    public void AHintIsSpentAndBlinksAPair()
    {
        PlayerPrefs.SetInt("HintCounter", 1);
        OpenLevel(1, 1);
        Host.Tap("Canvas/Hint");
        Assert.Equal("0", Text("Canvas/Hint/HintCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("HintCounter"));
        // A hint tints two cards green, so their lines end in that colour, and both must share a
        // tag.
        var green = Cards(1).Where(c => Line("Canvas/Layer1/" + c.name).EndsWith("RGBA(0, 1, 0, 1)")).ToList();
        Assert.Equal(2, green.Count);
        Assert.Equal(green[0].tag, green[1].tag);
        Host.Wait(1);
        // One second in, a hinted card is scaled to 1.3, checked to three decimals; 1.5 seconds
        // later every card is plain and Hint is enabled.
        Assert.Equal(1.3f, green[0].transform.localScale.x, 3);
        Host.Wait(1.5f);
        Assert.All(Cards(1), c => Assert.EndsWith(c.tag, Line("Canvas/Layer1/" + c.name)));
        Assert.Equal("Hint (100, -900)", Line("Canvas/Hint"));
    }

    [Fact]
    public void AHintWithNoSideBySidePairToBlinkIsKept()
    {
        PlayerPrefs.SetInt("HintCounter", 1);
        OpenLevel(1, 1);
        var cards = Cards(1);
        // Tags become Emoji1, Emoji2, Emoji1, Emoji2 over the four cards, so no two neighbours
        // match and the hint stays unspent at 1.
        for (int i = 0; i < cards.Count; i++)
            cards[i].tag = "Emoji" + (i % 2 + 1);
        Host.Tap("Canvas/Hint");
        Assert.Equal("1", Text("Canvas/Hint/HintCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("HintCounter"));
        Assert.Equal("Hint (100, -900)", Line("Canvas/Hint"));
    }

    [Fact]
    public void WithNoHintsHintOpensThePopupAndTheRewardedVideoPaysOne()
    {
        OpenLevel(1, 1);
        // With no hints saved, Hint opens the popup; the rewarded video closes it and grants one
        // hint, saved at once.
        Host.Tap("Canvas/Hint");
        Host.Wait(0.3f);
        Assert.True(Shown("Canvas/HintPopup"));
        Host.Tap("Canvas/HintPopup/Reward");
        Host.Wait(0.3f);
        Assert.False(Shown("Canvas/HintPopup"));
        Assert.Contains("Ad: rewarded video shown, reward: one hint", Host.Log);
        Assert.Equal("1", Text("Canvas/Hint/HintCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("HintCounter"));
    }

    [Fact]
    public void TheClockStartsThreeSecondsInAndCountsSeconds()
    {
        OpenLevel(1, 1);
        // The clock is blank for three seconds, shows 00:01 at 3.1 seconds, and after 62 more has
        // passed a minute.
        Host.Wait(2.9f);
        Assert.Equal("", Text("Canvas/Timer"));
        Host.Wait(0.2f);
        Assert.Equal("00:01", Text("Canvas/Timer"));
        Host.Wait(62);
        Assert.StartsWith("01:0", Text("Canvas/Timer"));
    }

    [Fact]
    public void ClearingALevelShowsTheCompletePopupAndSavesItsProgress()
    {
        PlayerPrefs.SetInt("Sound", 1);
        OpenLevel(1, 1);
        PlayLevel();
        Host.Wait(2);
        Assert.True(Shown("Canvas/CompletePopup"));
        var finish = Text("Canvas/CompletePopup/FinishTime");
        // A quick clear of level 1-1 takes under ten seconds; as the first clear its best time
        // equals it, with three stars, CurrentLevel1 raised to 2 and 11starIS saved as 3.
        Assert.Matches("^00:0[0-9]$", finish);
        Assert.Equal(finish, Text("Canvas/CompletePopup/BestTime"));
        Assert.True(Shown("Canvas/CompletePopup/Star3"));
        Assert.EndsWith("playing", Line("Canvas/CompletePopup/Particle1"));
        Assert.Contains("Sound: LevelComplete", Host.Log);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel1"));
        Assert.Equal(3, PlayerPrefs.GetInt("11starIS"));

        Host.Tap("Canvas/Pause");
        TapOnPopup("Canvas/PausePopup/Home");
        Assert.Equal("Level2 (-450, 520) sprite Level", Line("Canvas/Levels1/Level2"));
        Assert.True(Shown("Canvas/Levels1/Level1/done/star3"));
        Assert.Equal(finish, Text("Canvas/Levels1/Level1/done/bestTime"));
        NoErrors();
    }

    [Fact]
    public void NextRestartAndHomeLeaveALevel()
    {
        OpenLevel(1, 1);
        PlayLevel();
        // Next loads level 2, dealing 6 cards and resetting isCompletePopUpShow; Restart reloads
        // the same level.
        TapOnPopup("Canvas/CompletePopup/Next");
        Assert.Equal("Level : 2", Text("Canvas/LevelLabel"));
        Assert.Equal(6, Cards(1).Count);
        Assert.False(Check_GameComplete.isCompletePopUpShow);
        PlayLevel();
        TapOnPopup("Canvas/CompletePopup/Restart");
        Assert.Equal("Level : 2", Text("Canvas/LevelLabel"));
        Assert.Equal(6, Cards(1).Count);
        Host.Tap("Canvas/Pause");
        TapOnPopup("Canvas/PausePopup/Home");
        Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(3, DDOL.instance.CurrentLevel);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTheClockAndContinueRunsIt()
    {
        OpenLevel(1, 1);
        // Four seconds take the clock past its three-second start, so the pause has a running time
        // to freeze.
        Host.Wait(4);
        Host.Tap("Canvas/Pause");
        Host.Wait(0.3f);
        Assert.True(Shown("Canvas/PausePopup/Continue"));
        var time = Text("Canvas/Timer");
        Host.Wait(5);
        Assert.Equal(time, Text("Canvas/Timer"));
        Host.Tap("Canvas/PausePopup/Continue");
        Host.Wait(3);
        Assert.False(Shown("Canvas/PausePopup"));
        Assert.NotEqual(time, Text("Canvas/Timer"));
    }

    [Fact]
    public void EscapeOpensTheExitPopupWhoseNoStaysAndYesGoesHome()
    {
        OpenLevel(1, 1);
        Host.Wait(4);
        // Escape opens the exit popup and clears TimeController.isClockEnable; No closes it and
        // sets it again, Yes goes Home.
        Host.Press(KeyCode.Escape);
        Host.Wait(0.3f);
        Assert.True(Shown("Canvas/ExitPopup"));
        Assert.False(TimeController.isClockEnable);
        Host.Tap("Canvas/ExitPopup/No");
        Host.Wait(0.3f);
        Assert.False(Shown("Canvas/ExitPopup"));
        Assert.True(TimeController.isClockEnable);
        Host.Press(KeyCode.Escape);
        TapOnPopup("Canvas/ExitPopup/Yes");
        Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RateUsOpensTheStorePageAndGoesHome()
    {
        OpenLevel(1, 1);
        Host.Tap("Canvas/Pause");
        Host.Wait(0.3f);
        Host.Tap("Canvas/PausePopup/Rate");
        Host.Wait(0.3f);
        Assert.True(Shown("Canvas/RatePopup"));
        // Rating opens the store page built from Application.identifier, saves Rated as 1 and
        // returns to Home.
        Host.Tap("Canvas/RatePopup/Rate");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.cardpair", Host.Log);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
