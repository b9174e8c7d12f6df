/*
 * Tests the game's rules through the Play base class. The rules covered are stars by finish time,
 * keeping a best time, saved progress, card picking, opening the next world and undo. Each test
 * marks levels as reached, opens a level and drives play with taps and clock waits. It then checks
 * the UI that is shown and the PlayerPrefs keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    /// <summary>
    /// Plays the level in two parts with a clock wait between them, so the finish time follows the
    /// given time. The last two-second wait comes before callers read the complete popup.
    /// </summary>
    static void PlayLastPairAt(string time)
    {
        PlayLevel(2);
        WaitForClock(time);
        PlayLevel();
        Host.Wait(2);
    }

    [Fact]
    public void StarsGoByTimeWithAMinuteMoreAboveLevel20()
    {
        OpenLevel(1, 1);
        PlayLastPairAt("02:05");
        Assert.True(Shown("Canvas/CompletePopup/Star2"));
        Assert.False(Shown("Canvas/CompletePopup/Star3"));
        // The star key joins the world and level numbers, so world 1 and level 1 give 11starIS.
        Assert.Equal(2, PlayerPrefs.GetInt("11starIS"));

        Reached((3, 1));
        OpenLevel(3, 1);
        Assert.Equal(23, DDOL.instance.CurrentLevel);
        // The same 02:05 finish that gave two stars in world 1 gives three stars here.
        PlayLastPairAt("02:05");
        Assert.StartsWith("02:", Text("Canvas/CompletePopup/FinishTime"));
        Assert.True(Shown("Canvas/CompletePopup/Star3"));
        Assert.Equal(3, PlayerPrefs.GetInt("31starIS"));
    }

    [Fact]
    public void ABestTimeIsKeptOnlyWhenFaster()
    {
        // Seeds a stored best time, which the first play then replaces as best.
        PlayerPrefs.SetInt("BestTime", 1);
        PlayerPrefs.SetInt("BesttimeSec", 30);
        OpenLevel(1, 1);
        PlayLevel();
        var best = Text("Canvas/CompletePopup/FinishTime");
        Assert.Equal(best, Text("Canvas/CompletePopup/BestTime"));

        TapOnPopup("Canvas/CompletePopup/Restart");
        // The slower 00:40 replay must leave the best time unchanged.
        PlayLastPairAt("00:40");
        Assert.StartsWith("00:4", Text("Canvas/CompletePopup/FinishTime"));
        Assert.Equal(best, Text("Canvas/CompletePopup/BestTime"));
    }

    [Fact]
    public void ProgressIsSavedOnlyForTheFurthestLevel()
    {
        Reached((1, 3));
        OpenLevel(1, 1);
        PlayLevel();
        // Progress is kept per world under CurrentLevel1, and replaying level 1 leaves the stored
        // 3 in place.
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel1"));
        Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
        Launch();
        Assert.Equal("Level4 (-450, 440) [disabled] sprite Locked", Line("Canvas/Levels1/Level4"));
    }

    [Fact]
    public void ACardOfAnotherEmojiOrACoveredCardIsNotPicked()
    {
        Reached((1, 12));
        OpenLevel(1, 12);
        var first = Cards(2)[0];
        var other = Cards(2).First(c => c.tag != first.tag);
        // Finds the layer 1 card lying under the other card, at the same x and y.
        var covered = Cards(1).First(c => c.transform.position.x == other.transform.position.x && c.transform.position.y == other.transform.position.y);
        Host.Tap("Canvas/Layer2/" + first.name);
        // Both taps return the other card, and only the first card ends up in MergeTemp.
        Assert.Same(other, Host.Tap("Canvas/Layer2/" + other.name));
        Assert.Same(other, Host.Tap("Canvas/Layer1/" + covered.name));
        Assert.Equal(new[] { first }, DeckObject.instance.MergeTemp);
    }

    [Fact]
    public void ClearingAWorldsLastLevelOpensTheNextWorldAndKeepsItsStars()
    {
        foreach (var world in new[] { 1, 7 })
        {
            Reached((world, 12));
            OpenLevel(world, 12);
            PlayLevel();
            // Lets one frame pass so the move to the Home scene takes effect.
            Host.Frame();
            Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal("100 /100 Completed", Text("Canvas/World" + world + "/Progress"));
        }
        Assert.Equal("World2 (-300, 800) sprite World", Line("Canvas/World2"));
        Assert.True(Shown("Canvas/Levels1/Level12/done/star3"));
        Assert.Equal("03", Text("Canvas/World1/Stars"));
        NoErrors();
    }

    [Fact]
    public void UndoAtLevel13ReturnsThePairToItsLayerAndTheLevelCanBeFinishedUnderItsOwnKeys()
    {
        Reached((1, 3), (2, 1));
        OpenLevel(2, 1);
        PlayPair();
        Host.Tap("Canvas/Undo");
        Host.Wait(1.5f);
        // Undo puts the pair back, so layer 2 holds four cards again.
        Assert.Equal(4, Cards(2).Count);
        PlayLevel();
        Host.Wait(0.3f);
        Assert.True(Shown("Canvas/CompletePopup"));
        Host.Tap("Canvas/Pause");
        TapOnPopup("Canvas/PausePopup/Home");
        // Finishing world 2 level 1 must not mark Levels1/Level2 or add stars to World1.
        Assert.False(Shown("Canvas/Levels1/Level2/done/star1"));
        Assert.Equal("", Text("Canvas/Levels1/Level2/done/bestTime"));
        Assert.Equal("00", Text("Canvas/World1/Stars"));
        NoErrors();
    }
}
