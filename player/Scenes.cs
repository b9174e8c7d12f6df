// The scenes' contents, as Unity's scene files would hold them: objects, inspector values and button
// wiring. Build order: Home 0, Main 1, Benchmark03 2.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The order of these calls sets the build index that Host.SceneName reads, so reordering
        // them changes which scene a numbered load opens.
        Host.AddScene("Home", HomeScene);
        Host.AddScene("Main", MainScene);
        Host.AddScene("Benchmark03", BenchmarkScene);
    }

    static void HomeScene()
    {
        Audio();
        new GameObject("DDOL").AddComponent<DDOL>();
        new GameObject("Ads").AddComponent<AdmobController>();
        var iap = new GameObject("IAP").AddComponent<IAPManager>();
        var levelObject = new GameObject("Level");
        var level = levelObject.AddComponent<Level>();
        var sound = levelObject.AddComponent<CheckMUSIC_SOund>();
        var canvas = Make("Canvas").transform;
        // Make with no parent leaves Canvas as a root; children take positions local to their
        // parent, so TotalStar sits 900 above the canvas.
        level.GameTotalStar = Make("TotalStar", canvas, 0, 900).AddComponent<Text>();
        level.World_Locked = new Sprite { name = "Locked" };

        // A world's button shows its levels page; a locked world's Buy icon lies over its button.
        var pages = new GameObject[7];
        // Only worlds 2 to 7 can be bought, so the six actions are picked as buy[w - 2]: world 2
        // gets BUY_NUMBER_70 and world 7 gets BUY_HEAVEN_150.
        UnityAction[] buy = { iap.BUY_NUMBER_70, iap.BUY_EMOJI_120, iap.BUY_EARTH_120, iap.BUY_THUNDER_120, iap.BUY_WIND_150, iap.BUY_HEAVEN_150 };
        for (int w = 1; w <= 7; w++)
        {
            // Each lambda needs its own copy of the index, because every delegate made in a for
            // loop shares one loop variable, and w is 8 once the loop ends.
            var shown = w - 1;
            // The x of 150 * w - 600 spreads the worlds 150 apart, from -450 to 450. A click keeps
            // active only the page whose index is shown. The pages array is filled by the next
            // loop, before any click can happen.
            var world = MakeButton("World" + w, canvas, 150 * w - 600, 800, () => Array.ForEach(pages, p => p.SetActive(p == pages[shown])));
            world.gameObject.AddComponent<Image>().sprite = new Sprite { name = "World" };
            // These lists are filled in world order, so index w - 1 belongs to world w.
            level.All_World.Add(world);
            level.Progress_Level_text.Add(Make("Progress", world.transform, 0, -30).AddComponent<Text>());
            level.Star_Counter_Text.Add(Make("Stars", world.transform, 0, 30).AddComponent<Text>());
            // World 1 has no Buy icon, so the Buy icon for world w is at BuyIcon[w - 2].
            if (w > 1)
            {
                // The icon is a child at (0, 0), so it sits on the world button and is drawn after
                // it. A tap on that spot reaches the icon while it is active, because Host hands a
                // tap to the receiver drawn last.
                var icon = MakeButton("Buy", world.transform, 0, 0, buy[w - 2]).gameObject;
                icon.SetActive(false);
                level.BuyIcon.Add(icon);
            }
        }

        // The seven worlds hold 12+10+10+12+12+11+12 = 79 levels in all.
        int[] levelsInWorld = { 12, 10, 10, 12, 12, 11, 12 };
        List<Button>[] buttons = { level.World_levels1, level.World_levels2, level.World_levels3, level.World_levels4, level.World_levels5, level.World_levels6, level.World_levels7 };
        List<Sprite>[] locked = { level.World_levels_Locked_Sprite1, level.World_levels_Locked_Sprite2, level.World_levels_Locked_Sprite3, level.World_levels_Locked_Sprite4, level.World_levels_Locked_Sprite5, level.World_levels_Locked_Sprite6, level.World_levels_Locked_Sprite7 };
        List<GameObject>[] done = { level.doneLevels1, level.doneLevels2, level.doneLevels3, level.doneLevels4, level.doneLevels5, level.doneLevels6, level.doneLevels7 };
        // The level number runs on across worlds, so world 1 has levels 1 to 12 and the first
        // level of world 2 is 13.
        int number = 0;
        for (int w = 1; w <= 7; w++)
        {
            // Each levels page takes the x of its world's button and sits at y 600.
            pages[w - 1] = Make("Levels" + w, canvas, 150 * w - 600, 600);
            var page = pages[w - 1].transform;
            level.Star_Counter_Individual.Add(Make("Stars", page).AddComponent<Text>());
            for (int n = 1; n <= levelsInWorld[w - 1]; n++)
            {
                // The level number is copied into a fresh local for each button, so each click
                // lambda calls LevelClick with its own number.
                int levelNumber = ++number;
                // Buttons go down the page 40 apart: level 1 at -40, level 12 at -480.
                var button = MakeButton("Level" + n, page, 0, -40 * n, () => level.LevelClick(levelNumber));
                button.gameObject.AddComponent<Image>().sprite = new Sprite { name = "Level" };
                button.gameObject.AddComponent<StarCompleteLevels>();
                var doneIcon = Make("done", button.transform);
                // The done marker holds three stars and a best-time text. The stars and the marker
                // start hidden.
                for (int s = 1; s <= 3; s++) Make("star" + s, doneIcon.transform).SetActive(false);
                Make("bestTime", doneIcon.transform).AddComponent<Text>();
                doneIcon.SetActive(false);
                // World_levels gets all 79 buttons in play order, while buttons[w - 1] gets only
                // those of world w.
                level.World_levels.Add(button);
                buttons[w - 1].Add(button);
                locked[w - 1].Add(new Sprite { name = "Locked" });
                done[w - 1].Add(doneIcon);
            }
        }

        // The loop starts at index 1, so only world 1's page stays active at first.
        for (int w = 1; w < 7; w++) pages[w].SetActive(false);
        // Both toggles sit at y -800, with Sound at x -100 and Music at x 100.
        sound.sound_off = Toggle("Sound", canvas, -100, off => sound.SoundOff(off));
        sound.music_off = Toggle("Music", canvas, 100, off => sound.MusicOff(off));
    }

    static void MainScene()
    {
        Audio();
        new GameObject("Ads").AddComponent<AdmobController>();
        // Prefabs is made inactive so the card template is not drawn, tapped or started. Its
        // components still got Awake when they were added, and copies made by Instantiate are new
        // roots that can be active.
        var prefabs = Make("Prefabs");
        var card = Make("Card", prefabs.transform);
        card.AddComponent<Image>();
        card.AddComponent<Extra>();
        prefabs.SetActive(false);

        var game = Make("Game");
        var deck = game.AddComponent<DeckObject>();
        var move = game.AddComponent<MoveMathcedCard>();
        game.AddComponent<Selected_Card>();
        game.AddComponent<Deck_Ref>().deck_Object = deck;
        var complete = game.AddComponent<Check_GameComplete>();
        var popups = game.AddComponent<PopUp_Handler>();
        var clock = game.AddComponent<TimeController>();
        var stars = game.AddComponent<Level_Star_Controller>();
        var sound = game.AddComponent<CheckMUSIC_SOund>();

        var canvas = Make("Canvas").transform;
        // The chained assignment gives the deck and the completion check the same three layer
        // transforms.
        deck.levelsParent = complete.layer1Cards = Make("Layer1", canvas).transform;
        deck.levelsParent_2_Layer = complete.layer2Cards = Make("Layer2", canvas).transform;
        deck.levelsParent_3_Layer = complete.layer3Cards = Make("Layer3", canvas).transform;
        deck.deckPrefabs = card;
        // The deck gets eight emoji sprites, named Emoji1 to Emoji8.
        for (int e = 1; e <= 8; e++) deck.deckEmojiSprite.Add(new Sprite { name = "Emoji" + e });
        // Levels.txt is read from beside the program. Line i becomes level i + 1, so an empty line
        // still takes a level number but has no positions.
        var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Levels.txt"));
        for (int i = 0; i < lines.Length; i++)
        {
            var positions = new DeckObject.DeckHandler { levelNumber = i + 1 };
            foreach (var xy in lines[i].Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Each token is "x,y" parsed with the invariant culture; for example "1.5,-2"
                // gives (1.5, -2). Only the first two numbers are used.
                var v = Array.ConvertAll(xy.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
                positions.deckPositions.Add(new Vector3(v[0], v[1]));
            }
            deck.allLevels.Add(positions);
        }

        // Done sits near the top, at y 825.
        move.JOB_DONE_CARDS = Make("Done", canvas, 0, 825);
        // The bottom row sits at y -900: Undo at -300, Shuffle at -100, Hint at 100 and Pause at
        // 300.
        move.UndoButton = MakeButton("Undo", canvas, -300, -900, move.Undo_Button_Click);
        move.SuffleButton = MakeButton("Shuffle", canvas, -100, -900, move.Suffle_Available_Card);
        move.HintButton = MakeButton("Hint", canvas, 100, -900, move.Hint_Click);
        move.HintCounter = Make("HintCount", move.HintButton.transform).AddComponent<Text>();
        MakeButton("Pause", canvas, 300, -900, popups.Pause_Button);
        clock.text = Make("Timer", canvas, 0, 1000).AddComponent<TextMeshProUGUI>();
        clock.CurrentLevel = Make("LevelLabel", canvas, 0, 950).AddComponent<TextMeshProUGUI>();
        // Particles makes these objects inactive, so they start hidden.
        move.particleMerge = Particles("MergeParticle", canvas).gameObject;
        move.GreenparticleMerge = Particles("GreenParticle", canvas).gameObject;
        move.Protector = Make("Protector", canvas);
        move.Protector.SetActive(false);
        // The two middle target points are at x -90 and 90, and their midpoints lie 650 below
        // them.
        move.targetPos = new Vector3(-90, 0);
        move.targetPos2 = new Vector3(90, 0);
        move.midPoint_1 = new Vector3(-90, -650);
        move.midPoint_2 = new Vector3(90, -650);

        // A popup starts with zero scale, so the screen skips it and taps cannot reach it until
        // something scales it up.
        popups.Pause = Popup("PausePopup", canvas);
        popups.Pause_Continue_button = MakeButton("Continue", popups.Pause.transform, -150, -400, popups.Pause_Button_Continue).gameObject;
        MakeButton("Home", popups.Pause.transform, 0, -400, popups.Home);
        MakeButton("Rate", popups.Pause.transform, 150, -400, popups.Rate_Us);
        sound.sound_off = Toggle("Sound", popups.Pause.transform, -100, off => sound.SoundOff(off));
        sound.music_off = Toggle("Music", popups.Pause.transform, 100, off => sound.MusicOff(off));

        popups.GameExit = Popup("ExitPopup", canvas);
        MakeButton("Yes", popups.GameExit.transform, -75, -450, popups.GameExit_Yes_Button);
        MakeButton("No", popups.GameExit.transform, 75, -450, popups.GameExit_No_Button);

        popups.LevelComplete = Popup("CompletePopup", canvas);
        var popup = popups.LevelComplete.transform;
        complete.stars = new GameObject[3];
        for (int s = 0; s < 3; s++)
        {
            // The three stars sit 60 apart, at x -60, 0 and 60.
            complete.stars[s] = Make("Star" + (s + 1), popup, 60 * s - 60, -300);
            complete.stars[s].SetActive(false);
        }
        complete.CompletePOPUP_FinishTime = Make("FinishTime", popup, 0, -340).AddComponent<Text>();
        complete.BestTime = Make("BestTime", popup, 0, -370).AddComponent<Text>();
        // Three particle systems are added to parti, in the order Particle1 to Particle3.
        for (int p = 1; p <= 3; p++) stars.parti.Add(Particles("Particle" + p, popup));
        MakeButton("Next", popup, -75, -500, popups.Next_Button);
        MakeButton("Restart", popup, 75, -500, popups.Restart_Current_Level_Button);

        popups.Purchase_Hint = Popup("HintPopup", canvas);
        MakeButton("Reward", popups.Purchase_Hint.transform, -75, -550, popups.Reward_Button);
        MakeButton("Close", popups.Purchase_Hint.transform, 75, -550, popups.Purchase_HInt_Close);

        popups.Rateus = Popup("RatePopup", canvas);
        MakeButton("Rate", popups.Rateus.transform, -75, -600, popups.Rate_Btn);
        MakeButton("Close", popups.Rateus.transform, 75, -600, popups.Rate_Us_Close);
    }

    static void BenchmarkScene()
    {
        MainCamera();
        Make("Benchmark").AddComponent<Benchmark03>();
        // A second Benchmark03 is set to SpawnType 1 and given a font with a material.
        var legacy = Make("Benchmark Legacy").AddComponent<Benchmark03>();
        legacy.SpawnType = 1;
        legacy.TheFont = new Font { material = new Material() };
    }

    /// <summary>The camera, then the sound and music objects that sit at it and outlast scene loads.</summary>
    static void Audio()
    {
        MainCamera();
        var sound = Make("SoundController").AddComponent<SoundController>();
        sound.Button_click = new AudioClip { name = "Button_click" };
        sound.MergeCard = new AudioClip { name = "MergeCard" };
        sound.click_Card = new AudioClip { name = "click_Card" };
        sound.LevelComplete = new AudioClip { name = "LevelComplete" };
        sound.goUpside_Card = new AudioClip { name = "goUpside_Card" };
        Make("Music").AddComponent<MusicController>();
    }

    static void MainCamera()
    {
        var camera = Make("Main Camera");
        // Unity's Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        // With no parent the object stays a root, where its constructor put it.
        if (parent != null) made.transform.SetParent(parent, false);
        // The position is set after parenting, so it is local to the parent.
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    static Button MakeButton(string name, Transform parent, float x, float y, UnityAction click)
    {
        var button = Make(name, parent, x, y).AddComponent<Button>();
        // A null click adds no listener; Toggle passes null and adds its own listener.
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>A toggle button and its child Off icon, which the click hands on.</summary>
    static Transform Toggle(string name, Transform parent, float x, Action<GameObject> click)
    {
        // Every toggle sits at y -800.
        var button = MakeButton(name, parent, x, -800, null);
        var off = Make("Off", button.transform);
        // Each click hands the same Off object to the handler.
        button.onClick.AddListener(() => click(off));
        return off.transform;
    }

    static GameObject Popup(string name, Transform parent)
    {
        var popup = Make(name, parent);
        // Host skips objects with a zero x or y scale both when printing the screen and when
        // delivering a tap.
        popup.transform.localScale = Vector3.zero;
        return popup;
    }

    static ParticleSystem Particles(string name, Transform parent)
    {
        var particles = Make(name, parent).AddComponent<ParticleSystem>();
        // The object starts inactive, so the system is hidden until it is switched on.
        particles.gameObject.SetActive(false);
        return particles;
    }
}
