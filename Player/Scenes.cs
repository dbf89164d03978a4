// The host's part of the start: makes the objects the scripts look up, as the engine's scenes
// would, and feeds taps and drags to the frames.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes from named objects whose positions and scales are fractions of the screen, and
/// drives the engine one frame at a time; Tap turns those fractions into pixels by multiplying by
/// Screen.width and Screen.height.
/// </summary>
public static class Scenes
{
    // Scene 0: the menus.
    public static void Menu()
    {
        // Application.LoadLevel only records the index; at the end of that frame the engine
        // removes every object not kept and calls this builder, so Load below makes scene 1.
        Engine.levelBuilder = Load;
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<StartGUI>().Loading = new Texture { name = "Loading" };
        camera.AddComponent<OpenFeintController>();
        camera.AddComponent<IABUIManager>();
        camera.AddComponent<CamFollow>();
        camera.AddComponent<FirstStart2>();

        // Tap looks elements up by name, and several groups reuse names such as Back, Level01 and
        // Cancel, so the groups' active states decide which one a tap reaches.
        var menus = new GameObject("Menus");
        var menu0 = Add(menus, "Menu0");
        // With the default size .14 by .12, StartGame at (.5, .8) answers HitTest for x from .43
        // to .57 and y from .74 to .86 of the screen.
        Button(menu0, "StartGame", .5f, .8f);
        Button(menu0, "BuildMode", .5f, .65f);
        Button(menu0, "ExpertMode", .5f, .5f);
        Button(menu0, "OpenFeint", .2f, .3f).AddComponent<HighScoreOn>().OFButton = true;
        Button(menu0, "Download", .5f, .3f);
        Button(menu0, "Options", .8f, .3f);

        var menu1 = Add(menus, "Menu1");
        Button(menu1, "Back", .08f, .92f).AddComponent<LetterChange>().letter = new Texture { name = "B" };
        // 45 levels make two pages, Slider1 with levels 1 to 24 and Slider2 with 25 to 45; Menu6's
        // 30 make Slider1 and a Slider2 holding 25 to 30.
        Levels(Add(menu1, "Sliders"), 45);
        var menu6 = Add(menus, "Menu6");
        Button(menu6, "Back", .08f, .92f).AddComponent<LetterChange1>().letter = new Texture { name = "B" };
        Levels(Add(menu6, "Sliders"), 30);
        var menu2 = Add(menus, "Menu2");
        Button(menu2, "Back", .08f, .92f);
        var build = Add(menu2, "Slider1");
        // Six build-mode buttons of size .1 in one row, x = .05 + n × .13, from .18 for Level01 to
        // .83 for Level06.
        for (int n = 1; n <= 6; n++) Button(build, "Level" + n.ToString("00"), .05f + n * .13f, .6f, .1f);

        var menu3 = Add(menus, "Menu3");
        Button(menu3, "Back", .08f, .92f);
        Button(menu3, "B1", .2f, .75f);
        Button(menu3, "B2", .4f, .75f);
        Button(menu3, "B3", .6f, .75f);
        // The two captions are children of the button, at local offsets .03 above and below it.
        var scores = Button(menu3, "Download Scores", .85f, .75f).AddComponent<DownloadScores>();
        scores.gui1 = Text(scores.gameObject, "Scores Text1", 0, .03f, "Download Scores");
        scores.gui2 = Text(scores.gameObject, "Scores Text2", 0, -.03f, "Restore medals");
        var b1Off = Add(menu3, "B1Off");
        Button(b1Off, "B11", .2f, .5f);
        Button(b1Off, "B12", .4f, .5f);
        // Arrows is placed at pos1 here as well, so ArrowPosition moves it only when the saved
        // BPos is 2.
        var arrows = Button(b1Off, "Arrows", .6f, .5f).AddComponent<ArrowPosition>();
        arrows.pos1 = new Vector3(.6f, .5f, 0);
        arrows.pos2 = new Vector3(.75f, .5f, 0);
        string[] toggles = { "SB1", "XB1", "HB1", "HB2", "HB3" };
        // Five toggles in a row at y .25, x = .15 + i × .15, from .15 to .75.
        for (int i = 0; i < toggles.Length; i++) Button(menu3, toggles[i], .15f + i * .15f, .25f);

        var menu4 = Add(menus, "Menu4");
        Button(menu4, "Back", .08f, .92f);
        Button(menu4, "Free", .35f, .5f);
        Button(menu4, "Pro", .65f, .5f);

        // A root element of size 1 by 1 at the centre covers the whole screen in HitTest; its
        // alpha of 0 makes it start fully transparent.
        Button(null, "Loading", .5f, .5f, 1, 1).guiTexture.color = new Color(1, 1, 1, 0);
        // The prompts' buttons sit below the level buttons, as their tap is checked again.
        var unlockAll = Add(new GameObject("UnlockAllOn"), "UnlockAllOff");
        Button(unlockAll, "UnlockA", .35f, .08f);
        Button(unlockAll, "Cancel", .65f, .08f);
        Text(unlockAll, "GUI Text2", .5f, .16f, "");
        // Only the inner groups are deactivated, with their children; the roots UnlockAllOn and
        // Messages stay active.
        unlockAll.SetActiveRecursively(false);
        var unlock31 = Add(new GameObject("Messages"), "Unlock31");
        Button(unlock31, "Get Code", .2f, .08f);
        Button(unlock31, "Enter Code", .5f, .08f);
        Button(unlock31, "Cancel", .8f, .08f);
        unlock31.SetActiveRecursively(false);
        new GameObject("Xperia").AddComponent<Xperia>();
    }

    // Scene 1: the download menu in mode 3; any other mode is the game, which is not in this code.
    static void Load(int level)
    {
        // A mode never saved reads as 0 and so takes the game branch.
        int mode = PlayerPrefs.GetInt("Mode");
        if (mode != 3)
        {
            // Mode 2 reports the saved BLevel, every other mode but 3 the saved PLevel.
            Debug.Log("The game starts level " + PlayerPrefs.GetInt(mode == 2 ? "BLevel" : "PLevel") + " in mode " + mode);
            return;
        }
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<LevelSharer>();
        // The highlighter starts on the first row, with the same x, y and width as Name1, and
        // XperiaDownloadMenu steps it by .11, the row spacing.
        Button(null, "XperiaHighlighter", .35f, .79f, .5f, .1f).AddComponent<XperiaDownloadMenu>();
        var rows = new GameObject("DownloadMenu");
        // Nine rows of name and rating, .11 apart from y .79: row 1 at .79, row 8 at .02, row 9 at
        // −.09, below the screen's bottom edge.
        for (int i = 0; i < 9; i++)
        {
            Text(rows, "Name" + (i + 1), .35f, .79f - i * .11f, "", .5f).gameObject.AddComponent<DownloadMenuText>().startNum = i;
            Text(rows, "Rating" + (i + 1), .8f, .79f - i * .11f, "", .2f).gameObject.AddComponent<DownloadMenuRating>().startNum = i;
        }
    }

    // Pages of 24 level buttons, 0.75 apart.
    static void Levels(GameObject sliders, int count)
    {
        // Pages of 24 while page × 24 is below count: 45 gives pages 0 and 1 and stops at 2, since
        // 48 is not below 45; a count of 0 makes no page.
        for (int page = 0; page * 24 < count; page++)
        {
            var slider = Add(sliders, "Slider" + (page + 1));
            // Each later page is shifted .75 to the right of the one before.
            slider.transform.localPosition = new Vector3(page * .75f, 0, 0);
            // Six columns and four rows per page: x = .15 + ((n − 1) mod 6) × .12, y = .7 − ((n −
            // 1) mod 24 div 6) × .15; Level31 gives 30 mod 6 = 0, so x .15, and 30 mod 24 = 6, 6
            // div 6 = 1, so y .55, on page 1.
            for (int n = page * 24 + 1; n <= Math.Min(count, page * 24 + 24); n++)
                Button(slider, "Level" + n.ToString("00"), .15f + (n - 1) % 6 * .12f, .7f - (n - 1) % 24 / 6 * .15f, .1f);
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root of the scene.
    /// </summary>
    static GameObject Add(GameObject parent, string name)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// The scale is the element's size: HitTest covers the position ± scale/2.
    /// </summary>
    static GameObject Place(GameObject parent, string name, float x, float y, float width, float height)
    {
        var g = Add(parent, name);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(width, height, 1);
        return g;
    }

    /// <summary>
    /// The GUITexture gets no texture, so Show prints only its colour until a script sets one.
    /// </summary>
    static GameObject Button(GameObject parent, string name, float x, float y, float width = .14f, float height = .12f)
    {
        var g = Place(parent, name, x, y, width, height);
        g.AddComponent<GUITexture>();
        return g;
    }

    /// <summary>
    /// Text elements are all .1 high; the width defaults as for buttons.
    /// </summary>
    static GUIText Text(GameObject parent, string name, float x, float y, string text, float width = .14f)
    {
        var t = Place(parent, name, x, y, width, .1f).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // Touches the centre of the active element and lifts the finger the next frame.
    public static bool Tap(string name)
    {
        // On the 800 × 480 screen, StartGame at (.5, .8) becomes the touch (400, 384), held for
        // one frame.
        var target = GameObject.Find(name);
        if (target == null) return false;
        var p = target.transform.position;
        Drag(p.x * Screen.width, p.y * Screen.height, p.x * Screen.width, p.y * Screen.height, 1);
        return true;
    }

    // Moves a finger over the frames and lifts it; as with a person's touch, a frame without one follows.
    public static void Drag(float x1, float y1, float x2, float y2, int steps = 10)
    {
        for (int i = 0; i < steps; i++)
        {
            // f runs from 0 at the first step to 1 at the last, so 10 steps give 0, 1/9, …, 1; a
            // single step is pinned to 0 because 0 / 0 would give NaN.
            float f = steps == 1 ? 0 : i / (steps - 1f);
            Input.touches = new[] { new Touch { position = new Vector2(x1 + (x2 - x1) * f, y1 + (y2 - y1) * f) } };
            Engine.Frame();
        }
        // Emptying touches makes GetMouseButton false while the last touch is still remembered, so
        // scripts see the finger lift on the next frame.
        Input.touches = new Touch[0];
        Frames(2);
    }

    // The active elements with their text or colour, and their marker children.
    public static void Show()
    {
        // Copies named with (Clone) are not listed themselves but shown after their parent as
        // markers.
        foreach (GUIElement e in UnityEngine.Object.FindObjectsOfType(typeof(GUIElement)).Where(e => !e.name.EndsWith("(Clone)")))
        {
            var p = e.transform.position;
            var texture = e as GUITexture;
            // A text prints its quoted text; a texture prints its colour, then its texture's name
            // when it has one.
            string look = e is GUIText t ? "\"" + t.text + "\"" : texture.color + (texture.texture ? " " + texture.texture.name : "");
            string markers = string.Join(" ", e.transform.Cast<Transform>().Select(c => c.name).Where(n => n.EndsWith("(Clone)")));
            // TrimEnd drops the trailing space left when an element has no markers.
            Console.WriteLine($"{e.name} at ({p.x:F2}, {p.y:F2}) {look} {markers}".TrimEnd());
        }
    }
}
