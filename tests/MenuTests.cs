/*
 * Exercises the start menus through taps, keys, typed text and touches. Every test starts at the
 * main menu. A test that needs stored progress first calls Reset, sets PlayerPrefs, then calls
 * StartMenu again. Checks read StartGUI's menu number and scroll state, PlayerPrefs, GUI colours
 * and texts, and the captured console output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// This runs after the base constructor's Reset, so each test begins with the menu already run
    /// for 30 frames.
    /// </summary>
    public MenuTests() => StartMenu();

    static StartGUI Gui => (StartGUI)Camera.main.GetComponent(typeof(StartGUI));

    static void Key(string name)
    {
        Input.keysDown.Add(name);
        Frames(1);
    }

    static void Type(string text)
    {
        Input.inputString = text;
        Frames(1);
    }

    void AssertLoaded(int mode, string levelKey, int level)
    {
        // Every level start loads scene 1, and the level number itself is read back from
        // PlayerPrefs under levelKey.
        Assert.Contains("LoadLevel 1", output.ToString());
        Assert.Equal((mode, level), (PlayerPrefs.GetInt("Mode"), PlayerPrefs.GetInt(levelKey)));
    }

    [Fact]
    public void MenuButtonsOpenTheirMenusAndBackReturns()
    {
        // Each pair is a tap path and the menu number it opens; Back returns to menu 0 from each
        // of them.
        foreach (var (path, menu) in new[] { (new[] { "StartGame" }, 4), (new[] { "StartGame", "Free" }, 1),
            (new[] { "StartGame", "Pro" }, 6), (new[] { "BuildMode" }, 2), (new[] { "Options" }, 3) })
        {
            Tap(path);
            Assert.Equal(menu, Gui.Menu);
            Tap("Back");
            Assert.Equal(0, Gui.Menu);
        }
        Tap("Options");
        // Without a controller, button 3 backs out of Options; once Input2 is connected, button 1
        // does that, and button 3 on the main menu prints Quit.
        Key("joystick button 3");
        Assert.Equal(0, Gui.Menu);
        Input2.connected = true;
        Tap("Options");
        Key("joystick button 1");
        Assert.Equal(0, Gui.Menu);
        Assert.DoesNotContain("Quit", output.ToString());
        Key("joystick button 3");
        Assert.Contains("Quit", output.ToString());
    }

    [Fact]
    public void FreeLevelsShowMedalsAndOpenOnlyTheNextLevel()
    {
        Reset();
        PlayerPrefs.SetInt("Level1Medal", 1);
        PlayerPrefs.SetInt("Level2Medal", 2);
        PlayerPrefs.SetInt("Level3Medal", 3);
        StartMenu();
        Tap("StartGame", "Free");
        // Medal values 1, 2 and 3 show Bronze, Silver and Gold. Level04 follows the last medal and
        // is open without a marker, while Level05 and later are locked.
        Assert.Equal(new[] { "Bronze(Clone)", "Silver(Clone)", "Gold(Clone)", "", "Lock(Clone)", "Lock(Clone)" },
            new[] { "Level01", "Level02", "Level03", "Level04", "Level05", "Level45" }.Select(Markers));
        Tap("Level05");
        // A locked level opens menu 5, whose message names the level that needs a medal.
        Assert.Equal((5, "medal on level 4"), (Gui.Menu, GameObject.Find("GUI Text2").guiText.text));
        Tap("Cancel");
        Assert.Equal(1, Gui.Menu);
        var loading = GameObject.Find("Loading").guiTexture;
        Tap("Level04");
        AssertLoaded(1, "PLevel", 4);
        // The loading screen is fully opaque when a level starts, unlike the half-faded screen
        // used for downloads.
        Assert.Equal(1, loading.color.a);
    }

    [Fact]
    public void LevelsOverMaxLevelStayLocked()
    {
        Reset();
        // Medals on 40 levels still leave Level41 locked.
        for (int n = 1; n <= 40; n++) PlayerPrefs.SetInt("Level" + n + "Medal", 1);
        StartMenu();
        Tap("StartGame", "Free");
        Assert.Equal("Lock(Clone)", Markers("Level41"));
    }

    [Fact]
    public void ProLevelsShowProMedalsWithoutLocksAndLoad()
    {
        Reset();
        PlayerPrefs.SetInt("ProLevel2Medal", 3);
        StartMenu();
        Tap("StartGame", "Pro");
        Assert.Equal(new[] { "", "Gold(Clone)", "", "" }, new[] { "Level01", "Level02", "Level03", "Level24" }.Select(Markers));
        Tap("Level07");
        AssertLoaded(1, "PLevel", 7);
        // A Pro level starts with Mode 1 like a Free level and records the Pro choice as ModeP 2.
        Assert.Equal(2, PlayerPrefs.GetInt("ModeP"));
    }

    [Fact]
    public void BuildModeLoadsTheChosenLevel()
    {
        Tap("BuildMode", "Level03");
        AssertLoaded(2, "BLevel", 3);
        Assert.Contains("The game starts level 3 in mode 2", output.ToString());
    }

    [Fact]
    public void ExpertModeNeedsAMedalOnLevel20()
    {
        Tap("ExpertMode");
        // Level20Medal is not set yet, so the lock message appears and no level loads.
        Assert.Equal((5, "medal on level 20"), (Gui.Menu, GameObject.Find("GUI Text2").guiText.text));
        Assert.DoesNotContain("LoadLevel", output.ToString());
        Reset();
        PlayerPrefs.SetInt("Level20Medal", 2);
        StartMenu();
        Tap("ExpertMode");
        AssertLoaded(4, "PLevel", 1);
    }

    [Fact]
    public void DownloadOpensTheDownloadMenuBehindAHalfFadedLoadingScreen()
    {
        var loading = GameObject.Find("Loading").guiTexture;
        Tap("Download");
        Assert.Equal(3, PlayerPrefs.GetInt("Mode"));
        // The download path stores Mode 3 and shows the Loading texture at half alpha, scaled to
        // 0.4 in x.
        Assert.Equal(("Loading", .5f, .4f), (loading.texture.name, loading.color.a, loading.transform.localScale.x));
        Assert.Contains("LoadLevel 1", output.ToString());
        Frames(1);
        // The DownloadMenu object only exists after one more frame.
        Assert.NotNull(GameObject.Find("DownloadMenu"));
    }

    [Fact]
    public void LeaderboardsButtonShowsTheLeaderboards()
    {
        Tap("OpenFeint");
        Assert.EndsWith("Heyzap showLeaderboards\n", output.ToString());
    }

    [Fact]
    public void OptionsSetTheControlModeTheTogglesAndTheButtonPositions()
    {
        Reset();
        // Preset values: Sound 1, Explosion 2, HideA 1, HideS 2. The HideZ value is not set.
        foreach (var (key, value) in new[] { ("Sound", 1), ("Explosion", 2), ("HideA", 1), ("HideS", 2) }) PlayerPrefs.SetInt(key, value);
        StartMenu();
        Tap("Options", "B2");
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("CMode"), PlayerPrefs.GetInt("BPos")));
        // The picked button has a blue component of 0.51 and the others turn grey; B11 is absent
        // while control mode 2 is set.
        Assert.Equal((.51f, Color.gray, Color.gray), (GameObject.Find("B2").guiTexture.color.b, GameObject.Find("B1").guiTexture.color, GameObject.Find("B3").guiTexture.color));
        Assert.Null(GameObject.Find("B11"));
        Tap("B3");
        // B3 sets control mode 3 and also moves the button position back to 1.
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("CMode"), PlayerPrefs.GetInt("BPos")));
        Tap("B1");
        Assert.Equal((1, .51f, Color.gray), (PlayerPrefs.GetInt("CMode"), GameObject.Find("B1").guiTexture.color.b, GameObject.Find("B3").guiTexture.color));

        Tap("SB1");
        // Each SB1 tap flips Sound between 1 and 2: at 2 the listener volume is 0 and the button
        // grey, at 1 the volume is back to 1.
        Assert.Equal((2, 0f, Color.gray), (PlayerPrefs.GetInt("Sound"), AudioListener.volume, GameObject.Find("SB1").guiTexture.color));
        Tap("SB1");
        Assert.Equal((1, 1f, .51f), (PlayerPrefs.GetInt("Sound"), AudioListener.volume, GameObject.Find("SB1").guiTexture.color.b));
        Tap("XB1", "HB1", "HB2", "HB3");
        // Each tap flips its key between 1 and 2: Explosion 2 goes to 1, HideA 1 to 2, HideS 2 to
        // 1, and the unset HideZ becomes 2.
        Assert.Equal(new[] { 1, 2, 1, 2 }, new[] { "Explosion", "HideA", "HideS", "HideZ" }.Select(PlayerPrefs.GetInt));

        var follow = (CamFollow)Camera.main.GetComponent(typeof(CamFollow));
        Tap("B12");
        // B11 and B12 are only found after B1 has set control mode 1. B12 moves the arrows to x
        // 0.75 and sets the camera offset to (12, 2, 5), while B11 gives x 0.6 and (9, 0, 0).
        Assert.Equal((2, .75f, 12f, 2f, 5f), (PlayerPrefs.GetInt("BPos"), GameObject.Find("Arrows").transform.position.x, follow.x, follow.y, follow.z));
        Assert.Equal((.51f, Color.gray), (GameObject.Find("B12").guiTexture.color.b, GameObject.Find("B11").guiTexture.color));
        Tap("B11");
        Assert.Equal((1, .6f, 9f, 0f, 0f), (PlayerPrefs.GetInt("BPos"), GameObject.Find("Arrows").transform.position.x, follow.x, follow.y, follow.z));
    }

    static void OpenSecondPageWithLevel31Open()
    {
        Reset();
        for (int n = 1; n <= 30; n++) PlayerPrefs.SetInt("Level" + n + "Medal", 1);
        StartMenu();
        Tap("StartGame", "Free");
        // An x of -0.75 brings the second page of level buttons on screen, within the -0.85 drag
        // limit seen in the slider test.
        GameObject.Find("Sliders").transform.position = new Vector3(-.75f, 0, 0);
    }

    [Fact]
    public void Level31OpensWithTheRightCode()
    {
        OpenSecondPageWithLevel31Open();
        Tap("Level31");
        // Level 31 opens a code prompt instead of loading, and marks that with Unlock31 = 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock31"));
        Tap("Get Code");
        Frames(5);
        // The URL must be opened exactly once within the five frames.
        Assert.Single(output.ToString().Split('\n'), l => l == "OpenURL http://social.example/bikegame");
        Tap("Enter Code");
        Type("Gnar3");
        // The code is typed over two frames: the first part leaves the prompt open, and the next
        // frame's text completes it, setting Unlock31 to 30 and closing the prompt without
        // loading.
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock31"));
        Type("1");
        Assert.Equal(30, PlayerPrefs.GetInt("Unlock31"));
        Assert.Null(GameObject.Find("Get Code"));
        Assert.DoesNotContain("LoadLevel", output.ToString());
        Tap("Level31");
        AssertLoaded(1, "PLevel", 31);
    }

    [Fact]
    public void Level31PromptClosesOnCancelAndAtTheNextStart()
    {
        OpenSecondPageWithLevel31Open();
        Tap("Level31", "Cancel");
        Assert.Equal((0, null), (PlayerPrefs.GetInt("Unlock31"), GameObject.Find("Get Code")));
        Tap("Level31");
        Reset();
        PlayerPrefs.SetInt("Unlock31", 1);
        StartMenu();
        // An Unlock31 of 1 left from an open prompt is cleared to 0 on the next start.
        Assert.Equal(0, PlayerPrefs.GetInt("Unlock31"));
    }

    [Fact]
    public void UnlockAllAnswersUnpaidAndTheLevelsStayLocked()
    {
        Tap("StartGame", "Free", "Level02", "Cancel");
        // Cancel closes the lock message, and UnlockA is not found until the locked level is
        // tapped again.
        Assert.Equal((1, null), (Gui.Menu, GameObject.Find("UnlockA")));
        Tap("Level02", "UnlockA");
        Assert.Contains("did not go through", output.ToString());
        Assert.Equal((1, "Lock(Clone)"), (Gui.Menu, Markers("Level02")));
        Tap("Back");
        Assert.StartsWith("Lock(Clone)", Markers("ExpertMode"));

        Reset();
        // With this stored value, the expert button and level 45 show no lock.
        EncryptedPlayerPrefs.SetInt("SoundX", 72154);
        StartMenu();
        Assert.Equal("", Markers("ExpertMode"));
        Tap("StartGame", "Free");
        Assert.Equal("", Markers("Level45"));
    }

    [Fact]
    public void SliderFollowsTheDragWithinItsLimitsAndAFlingCoasts()
    {
        Tap("StartGame", "Free");
        var sliders = GameObject.Find("Sliders").transform;
        // The screen is 800 pixels wide and the first touch is at 400. Moving to 240 slides by
        // (240 − 400) / 800 = −0.2. Far drags are held between −0.85 and 0.1, and returning to 400
        // brings it back to 0.
        foreach (var (x, slid) in new[] { (400f, 0f), (240f, -.2f), (-2000f, -.85f), (2000f, .1f), (400f, -.0f) })
        {
            Input.touches = new[] { new Touch { position = new Vector2(x, 20) } };
            Frames(1);
            Assert.Equal(slid, sliders.position.x, 3);
        }
        Input.touches = new Touch[0];
        // With no touch for 200 frames, the earlier slow moves leave no velocity and the sliders
        // rest at 0.
        Frames(200);
        Assert.Equal((0, -.0f), (Gui.scrollVelocity, sliders.position.x));
        Scenes.Drag(500, 20, 440, 20, 5);
        float released = sliders.position.x;
        Frames(200);
        // A quick five-step drag of 60 pixels to the left keeps coasting at least 0.1 further
        // after release, but never past the −0.85 limit.
        Assert.InRange(sliders.position.x, -.85f, released - .1f);
        Assert.Equal(0, Gui.scrollVelocity);
    }

    [Fact]
    public void TapsAnywhereInAnyMenuThrowNothing()
    {
        foreach (var path in new[] { new string[0], new[] { "StartGame" }, new[] { "StartGame", "Free" }, new[] { "StartGame", "Pro" },
            new[] { "BuildMode" }, new[] { "Options" }, new[] { "Options", "B2" }, new[] { "ExpertMode" } })
        {
            // Rows run from y 10 to 430 in steps of 60 and columns from x 10 to 780 in steps of
            // 70. Each row starts again from a reset, because taps within a row can change the
            // menu.
            for (int y = 10; y < 480; y += 60)
            {
                Reset();
                StartMenu();
                Tap(path);
                for (int x = 10; x < 800; x += 70) Scenes.Drag(x, y, x, y, 1);
                // The failure message names the menu path, the row and every recorded error.
                Assert.True(Engine.errors.Count == 0, string.Join(" ", path) + " " + y + " " + string.Join("; ", Engine.errors));
            }
        }
    }
}
