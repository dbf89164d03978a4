/*
 * Tests single game scripts in isolation. Each test adds components to new objects with Add, sets
 * their public fields, runs frames, and checks fields, PlayerPrefs, GUI state or printed output.
 * Screen size and dpi come from the base Reset unless a test sets them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptTests : EngineTest
{
    /// <summary>
    /// The frame count is truncated, so two extra frames make sure the time has passed. For
    /// example, if Time.deltaTime were 0.02, then 0.5 s would give 25 + 2 = 27 frames.
    /// </summary>
    static void Seconds(float seconds) => Frames((int)(seconds / Time.deltaTime) + 2);

    [Fact]
    public void EngineSoundChainsTheGearsAndALaterCallCutsTheChain()
    {
        var sound = Add<EngineSound>();
        var audio = sound.gameObject.AddComponent<AudioSource>();
        (sound.idle, sound.gear1, sound.gear2, sound.gear3, sound.idleDown) =
            (new AudioClip { length = 3 }, new AudioClip { length = 1 }, new AudioClip { length = 2 }, new AudioClip { length = 3 }, new AudioClip { length = 2 });
        Frames(1);
        sound.StartCoroutine_Auto(sound.StartGear1());
        // Gear 1 starts halfway into its 1-second clip; gear 2 follows without looping, then gear
        // 3 loops.
        Assert.Equal((sound.gear1, 0.5f, true), (audio.clip, audio.time, audio.isPlaying));
        Seconds(0.5f);
        Assert.Equal((sound.gear2, false), (audio.clip, audio.loop));
        Seconds(2);
        Assert.Equal((sound.gear3, true), (audio.clip, audio.loop));

        audio.loop = false;
        sound.StartCoroutine_Auto(sound.StartGear2());
        Assert.Same(sound.gear2, audio.clip);
        Seconds(2);
        Assert.Equal((sound.gear3, true), (audio.clip, audio.loop));

        audio.loop = false;
        sound.StartCoroutine_Auto(sound.BackToIdle());
        // Going back to idle starts idleDown at 1.3 s, and 0.3 s later the idle clip loops.
        Assert.Equal((sound.idleDown, 1.3f), (audio.clip, audio.time));
        Seconds(0.3f);
        Assert.Equal((sound.idle, true), (audio.clip, audio.loop));

        sound.StartCoroutine_Auto(sound.StartGear1());
        Frames(1);
        // BackToIdle is started one frame after StartGear1, and a second later the clip is still
        // idle, so the gear chain no longer switches.
        sound.StartCoroutine_Auto(sound.BackToIdle());
        Seconds(1);
        Assert.Same(sound.idle, audio.clip);
    }

    [Fact]
    public void IgnoreCollisionStopsTheWheelCollidingWithItsObject()
    {
        var wheel = Add<Collider>("Wheel");
        var ignore = Add<IgnoreCollision>("Bike");
        var own = ignore.gameObject.AddComponent<Collider>();
        ignore.wheel = wheel.gameObject;
        // No ignore is set until the script's first frame runs.
        Assert.False(Physics.GetIgnoreCollision(wheel, own));
        Frames(1);
        Assert.True(Physics.GetIgnoreCollision(wheel, own));
    }

    [Fact]
    public void GuiEditorShowsWhereTheRayThroughThePointerMeetsX0()
    {
        Add<Camera>("Main Camera").transform.position = new Vector3(1, 0, -10);
        var editor = Add<GuiEditor>();
        editor.gui = Add<GUIText>("Readout");
        editor.BW = Add<Rigidbody>("BW").gameObject;
        Input.touches = new[] { new Touch { position = new Vector2(800, 240) } };
        Frames(1);
        // With the camera at x 1, the right and left screen edges give readouts mirrored about it:
        // x0 2.00 and 0.00, y0 0.69 and −0.69.
        Assert.Equal("x0= 2.00, y0= 0.69", editor.gui.text);
        Input.touches = new[] { new Touch { position = new Vector2(0, 240) } };
        Frames(1);
        Assert.Equal("x0= 0.00, y0= -0.69", editor.gui.text);
    }

    [Fact]
    public void FirstStartMarksDisplaysOverFiveInchesAsTablets()
    {
        // These displays measure about 9.4, 7.3 and 3.9 inches diagonally, and only the first two
        // are marked as tablets.
        foreach (var (width, height, dpi, tablet) in new[] { (1280, 800, 160f, 1), (600, 1000, 160f, 1), (800, 480, 240f, 0) })
        {
            (Screen.width, Screen.height, Screen.dpi) = (width, height, dpi);
            Add<FirstStart2>();
            Frames(1);
            Assert.Equal(tablet, PlayerPrefs.GetInt("Tablet"));
        }
    }

    [Fact]
    public void XperiaOnSonyEricssonPhonesFollowsTheSlide()
    {
        foreach (string model in new[] { "Sony Ericsson R800i", "Z1i" })
        {
            // Reset clears Xperia's static flag, so each model can add a fresh instance.
            Reset();
            SystemInfo.deviceModel = model;
            var xperia = Add<Xperia>("Xperia");
            // With a Sony Ericsson model name, XperiaOn is true only when navigationHidden is 1.
            foreach (var (hidden, on) in new[] { (0, false), (1, true), (2, false) })
            {
                AndroidJavaObject.navigationHidden = hidden;
                Frames(1);
                Assert.Equal(on, xperia.XperiaOn);
            }
            Assert.Equal(1, PlayerPrefs.GetInt("SonyEricssonDevice"));
        }
    }

    [Fact]
    public void XperiaElsewhereIsOnOnlyWithAControllerAndKeepsOneInstance()
    {
        SystemInfo.deviceModel = "R800 Phone";
        AndroidJavaObject.navigationHidden = 1;
        var xperia = Add<Xperia>("Xperia");
        Frames(1);
        // This model name is not treated as Sony Ericsson, so the slide value is ignored until a
        // controller connects.
        Assert.False(xperia.XperiaOn);
        Assert.Equal(0, PlayerPrefs.GetInt("SonyEricssonDevice"));
        Input2.connected = true;
        Frames(1);
        Assert.True(xperia.XperiaOn);
        Add<Xperia>("Xperia copy");
        Frames(1);
        // The second instance removes itself in its first frame, and the first instance stays.
        Assert.Null(GameObject.Find("Xperia copy"));
        Assert.NotNull(GameObject.Find("Xperia"));
    }

    [Fact]
    public void LetterChangesShowTheLetterOnlyWithTheirController()
    {
        var letter = new Texture();
        (Texture, Texture) Letters()
        {
            var one = Add<LetterChange>();
            var pro = Add<LetterChange1>();
            (one.letter, pro.letter) = (letter, letter);
            one.gameObject.AddComponent<GUITexture>();
            pro.gameObject.AddComponent<GUITexture>();
            Frames(1);
            return (one.guiTexture.texture, pro.guiTexture.texture);
        }
        // Each call adds new objects. Without a controller neither script shows the letter. With a
        // controller LetterChange shows it, and LetterChange1 also needs Input2.pro.
        Assert.Equal((null, null), Letters());
        Input2.connected = true;
        Assert.Equal((letter, null), Letters());
        Input2.pro = true;
        Assert.Equal((letter, letter), Letters());
    }

    [Fact]
    public void HighScoreButtonsFadeWhenNotOptedInOrInBuildMode()
    {
        Add<Camera>("Main Camera").gameObject.AddComponent<OpenFeintController>();
        var buttons = new List<HighScoreOn>();
        // The three buttons are: a start button, a plain button, and the leaderboard button.
        foreach (var (start, of) in new[] { (true, false), (false, false), (false, true) })
        {
            var button = Add<HighScoreOn>();
            (button.start, button.OFButton) = (start, of);
            button.gameObject.AddComponent<GUITexture>();
            buttons.Add(button);
        }
        void Expect(params float[] colours)
        {
            // The colours are set back to white before each frame, so every check sees only what
            // that frame set. Each button's colour is checked as a grey level followed by an
            // alpha.
            buttons.ForEach(b => b.guiTexture.color = Color.white);
            Frames(1);
            for (int i = 0; i < 3; i++)
                Assert.Equal(new Color(colours[i * 2], colours[i * 2], colours[i * 2], colours[i * 2 + 1]), buttons[i].guiTexture.color);
        }
        // When not opted in, all three buttons are grey at 0.5, with alphas 0.25, 0.1 and 0.5.
        Expect(.5f, .25f, .5f, .1f, .5f, .5f);
        PlayerPrefs.SetInt("HideZ", 1);
        PlayerPrefs.SetInt("Mode", 2);
        // Once opted in, in build mode only the start button returns to white.
        Expect(1, 1, .5f, .1f, .5f, .5f);
        PlayerPrefs.SetInt("Mode", 1);
        // In mode 1 the first two buttons are white, while the leaderboard button stays faded.
        Expect(1, 1, 1, 1, 1, .5f);
    }

    [Fact]
    public void LeaderboardCallsReachTheSdkWithTheMappedIdOnlyWhenOptedIn()
    {
        var controller = Add<OpenFeintController>();
        Frames(1);
        void Report()
        {
            OpenFeintController.ReportScore(4250, "42.5", "Level 3");
            OpenFeintController.ReportScoreExpert(900, "9.00");
            OpenFeintController.ViewLevelDashboard("Pro Level 2");
            OpenFeintController.ViewDashboard();
        }
        Report();
        Assert.False(controller.LoggedIn());
        // Before opting in, only the flags line and the plain dashboard call are printed.
        Assert.Equal("Heyzap setFlags 8388608\nHeyzap showLeaderboards\n", output.ToString());
        output.GetStringBuilder().Clear();
        PlayerPrefs.SetInt("HideZ", 1);
        Report();
        Assert.True(controller.LoggedIn());
        // After opting in, each call reaches the SDK with its mapped id. A normal time gets "
        // Seconds" appended, and the expert score does not.
        Assert.Equal("Heyzap submitScore 4250 \"42.5 Seconds\" 3Qg\nHeyzap submitScore 900 \"9.00\" 3KS\n" +
            "Heyzap showLeaderboards 3sK\nHeyzap showLeaderboards\n", output.ToString());
        // A level name that has no mapped id throws.
        Assert.Throws<KeyNotFoundException>(() => OpenFeintController.ReportScore(1, "1", "Level 46"));
    }

    [Fact]
    public void CamFollowKeepsItsOffsetFromTheTarget()
    {
        var follow = Add<CamFollow>("Main Camera");
        follow.transform.position = new Vector3(7, 7, 7);
        Frames(1);
        // Without a target, the camera stays where it was placed.
        Assert.Equal(new Vector3(7, 7, 7), follow.transform.position);
        follow.target = new GameObject("Bike").transform;
        follow.target.position = new Vector3(1, 2, 3);
        (follow.x, follow.y, follow.z) = (9, 0, 5);
        Frames(1);
        // The camera sits at the target plus the offset: (1, 2, 3) + (9, 0, 5) = (10, 2, 8).
        Assert.Equal(new Vector3(10, 2, 8), follow.transform.position);
    }

    [Fact]
    public void ArrowsStandAtTheButtonPosition()
    {
        PlayerPrefs.SetInt("BPos", 2);
        var arrows = Add<ArrowPosition>("Arrows");
        (arrows.pos1, arrows.pos2) = (new Vector3(1, 0, 0), new Vector3(2, 0, 0));
        Frames(1);
        Assert.Equal(arrows.pos2, arrows.transform.position);
        PlayerPrefs.SetInt("BPos", 1);
        // The message moves the arrows at once, with no frame run, using the newly stored BPos.
        arrows.gameObject.BroadcastMessage("MoveArrows");
        Assert.Equal(arrows.pos1, arrows.transform.position);
    }
}
