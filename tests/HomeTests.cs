/*
 * Drives the Home scene through the Play base class, which clears saved preferences and relaunches
 * on Home before each test. One test saves stars, best times and reached levels, then reads back
 * the level grid, world locks and star totals. One buys worlds through UnityPurchasing, first
 * declined and then paid. One checks that the sound and music toggles are saved, reapplied at a
 * relaunch, and kept by the same controller instances inside a level. The last loads Benchmark03
 * and counts its labels.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class HomeTests : Play
{
    [Fact]
    public void HomeShowsLocksBuyIconsProgressStarsAndTimes()
    {
        PlayerPrefs.SetInt("11starIS", 3);
        PlayerPrefs.SetString("11timeIS", "00:40");
        PlayerPrefs.SetInt("12starIS", 2);
        // Reached opens world 1 with level 3 as its current level and relaunches, so levels 1 and
        // 2 show as done, 3 is open and 4 is locked.
        Reached((1, 3));

        Assert.Equal("Level1 (-450, 560) sprite Level", Line("Canvas/Levels1/Level1"));
        // Host.Screen lists the object with its children indented below it; a cleared level's done
        // group shows three stars and the time saved as 11timeIS.
        Assert.Equal("done (-450, 560)\n  star1 (-450, 560)\n  star2 (-450, 560)\n  star3 (-450, 560)\n  bestTime (-450, 560) \"00:40\"\n",
            Host.Screen("Canvas/Levels1/Level1/done"));
        Assert.True(Shown("Canvas/Levels1/Level2/done/star2"));
        Assert.False(Shown("Canvas/Levels1/Level2/done/star3"));
        Assert.False(Shown("Canvas/Levels1/Level3/done"));
        Assert.Equal("Level4 (-450, 440) [disabled] sprite Locked", Line("Canvas/Levels1/Level4"));
        Assert.Equal("16 /100 Completed", Text("Canvas/World1/Progress"));
        // The totals add the saved stars, 3 for level 1 and 2 for level 2, giving 5, padded to two
        // digits on the world and level list.
        Assert.Equal("05", Text("Canvas/World1/Stars"));
        Assert.Equal("05", Text("Canvas/Levels1/Stars"));
        Assert.Equal("5", Text("Canvas/TotalStar"));
        // No World2 key is saved, so world 2 shows locked with its Buy button, while the open
        // world 1 has none.
        Assert.Equal("World2 (-300, 800) sprite Locked", Line("Canvas/World2"));
        Assert.True(Shown("Canvas/World2/Buy"));
        Assert.False(Shown("Canvas/World1/Buy"));
        NoErrors();
    }

    [Fact]
    public void BuyingAWorldUnpaidLeavesItLockedAndAPaidPurchaseOpensIt()
    {
        // Tapping a locked world starts a purchase; with testPurchasesPay false it is declined and
        // logged, and the level list stays closed.
        Host.Tap("Canvas/World2");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'em1', PurchaseFailureReason: PaymentDeclined", Host.Log);
        Assert.False(Shown("Canvas/Levels2"));
        Launch();
        Assert.Equal("World2 (-300, 800) sprite Locked", Line("Canvas/World2"));

        // From here the purchase is paid, so ProcessPurchase runs and, after one frame, world 3
        // shows unlocked with only its first level playable.
        UnityPurchasing.testPurchasesPay = true;
        Host.Tap("Canvas/World3/Buy");
        Host.Frame();
        Assert.Equal("World3 (-150, 800) sprite World", Line("Canvas/World3"));
        Assert.False(Shown("Canvas/World3/Buy"));
        Host.Tap("Canvas/World3");
        Assert.Equal("Level1 (-150, 560) sprite Level", Line("Canvas/Levels3/Level1"));
        Assert.Equal("Level2 (-150, 520) [disabled] sprite Locked", Line("Canvas/Levels3/Level2"));
    }

    [Fact]
    public void SoundAndMusicTogglesAreSavedAndAppliedAtTheNextStartAndInALevel()
    {
        // Both Off marks show on a first launch, so sound and music start off; the second tap's
        // click is logged because the first turned sound on.
        Assert.True(Shown("Canvas/Sound/Off"));
        Assert.True(Shown("Canvas/Music/Off"));
        Host.Tap("Canvas/Sound");
        Host.Tap("Canvas/Music");
        Assert.False(Shown("Canvas/Sound/Off"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Contains("Sound: Button_click", Host.Log);

        Launch();
        Assert.False(Shown("Canvas/Sound/Off"));
        Assert.False(Shown("Canvas/Music/Off"));
        Assert.Equal(1, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Host.Tap("Canvas/Sound");
        Assert.True(Shown("Canvas/Sound/Off"));
        // Sound off sets the SoundController's AudioSource volume to 0, so later card taps log no
        // Sound line.
        Assert.Equal(0, SoundController.Instance.GetComponent<AudioSource>().volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));

        Host.Log.Clear();
        // The controllers are captured before the level loads, to check that the same instances
        // carry into it.
        var (sound, music) = (SoundController.Instance, MusicController.Instance);
        OpenLevel(1, 1);
        Assert.Same(sound, SoundController.Instance);
        Assert.Same(music, MusicController.Instance);
        Host.Tap("Canvas/Layer1/0");
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Sound"));
        Host.Tap("Canvas/Pause");
        TapOnPopup("Canvas/PausePopup/Sound");
        Assert.False(Shown("Canvas/PausePopup/Sound/Off"));
        TapOnPopup("Canvas/PausePopup/Continue");
        Host.Tap("Canvas/Layer1/1");
        Assert.Contains("Sound: click_Card", Host.Log);
    }

    [Fact]
    public void Benchmark03SpawnsTwelveLabelsOfEachKind()
    {
        Host.Start("Benchmark03");
        Host.Frame();
        var screen = Host.Screen();
        // Splitting on the label's line gives one more piece than it has matches, so 25 pieces
        // mean 24 labels.
        Assert.Equal(24, screen.Split("New Game Object (0, 0) \"@\" RGBA(1, 1, 0, 1)").Length - 1);
        NoErrors();
    }
}
