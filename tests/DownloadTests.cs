/*
 * Drives the download menus end to end. Each test writes the files the game will request into the
 * served folder, opens a menu through taps and frames, and then checks the GUIText rows,
 * PlayerPrefs and the captured console output. The game fetches three kinds of file: one named
 * after the device id holds saved scores, levels.txt holds the level list, and a file named after
 * a level holds that level's data.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DownloadTests : EngineTest
{
    /// <summary>
    /// The base constructor empties the folder before each test, so the game can only fetch files
    /// that the test itself served.
    /// </summary>
    static void Serve(string file, string text) => File.WriteAllText(Path.Combine(www, file), text);

    /// <summary>
    /// This throws a NullReferenceException when no active object has that name, so a missing row
    /// fails the test instead of reading as blank.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).guiText.text;

    static LevelSharer Sharer => (LevelSharer)Camera.main.GetComponent(typeof(LevelSharer));

    static void OpenList()
    {
        StartMenu();
        Tap("Download");
        Frames(3);
    }

    static void ServeLevels(int count)
    {
        string levels = "";
        // Entries are a name and a rating joined by '/', each ended by '?'. For example, n = 3
        // gives "Level 03/3.5?" and n = 10 gives "Level 10/10.5?", which the list shows as
        // "10.50".
        for (int n = 1; n <= count; n++) levels += "Level " + n.ToString("00") + "/" + n + ".5?";
        Serve("levels.txt", levels);
    }

    [Fact]
    public void DownloadScoresRestoresTheSaveAndTheMedalsShow()
    {
        // Each entry is a letter, a key and a value, and the assertions read them back with the
        // int, float and string getters.
        Serve(SystemInfo.deviceUniqueIdentifier + ".txt", "i/Level1Medal/3?f/BestTime1/42.5?s/PlayerName/Rider?");
        StartMenu();
        Tap("Options", "Download Scores");
        Assert.Equal(("Downloaded", "Successfully"), (Text("Scores Text1"), Text("Scores Text2")));
        Assert.Equal((42.5f, "Rider"), (PlayerPrefs.GetFloat("BestTime1"), PlayerPrefs.GetString("PlayerName")));
        Tap("Back", "StartGame", "Free");
        // A medal value of 3 on level 1 puts a Gold clone under Level01, while Level02 has no
        // marker children and joins to "".
        Assert.Equal(("Gold(Clone)", ""), (Markers("Level01"), Markers("Level02")));
    }

    [Fact]
    public void DownloadScoresWithoutASaveSaysSoAndCanTryAgain()
    {
        StartMenu();
        Tap("Options", "Download Scores");
        Assert.Equal(("Download Scores", "Failed, try again"), (Text("Scores Text1"), Text("Scores Text2")));
        // With the score file not yet served, the request gets a 404, and the error line is read
        // back from the console capture.
        Assert.Contains("There was an error getting the Levels: 404 Not Found", output.ToString());
        Serve(SystemInfo.deviceUniqueIdentifier + ".txt", "i/Level1Medal/3?");
        Tap("Download Scores");
        Assert.Equal(("Downloaded", 3), (Text("Scores Text1"), PlayerPrefs.GetInt("Level1Medal")));
    }

    [Fact]
    public void TheListShowsNamesAndRatingsBlankPastTheLastLevel()
    {
        Serve("levels.txt", "Hill Climb/4.5?Big Drop/3.25?");
        OpenList();
        // Only two levels are served, so the third row's name and rating are blank, and ratings
        // are shown with two decimals.
        Assert.Equal(new[] { "Hill Climb", "4.50", "Big Drop", "3.25", "", "" },
            new[] { Text("Name1"), Text("Rating1"), Text("Name2"), Text("Rating2"), Text("Name3"), Text("Rating3") });
    }

    [Fact]
    public void AnEmptyListSaysNoResultsAndAFailedOneKeepsLoading()
    {
        Serve("levels.txt", "");
        OpenList();
        Assert.Equal(("No Results Found", ""), (Text("Name1"), Text("Name2")));
        // Reset leaves the served folder as it is, so the file is deleted by hand to make the
        // second fetch fail.
        Reset();
        File.Delete(Path.Combine(www, "levels.txt"));
        OpenList();
        Assert.Contains("There was an error getting the Levels: 404 Not Found", output.ToString());
        // On a failed fetch the placeholder rows stay, numbered from zero, so row Name9 reads
        // "Loading Level 8...".
        Assert.Equal(("Loading Level 0...", "Loading Level 8..."), (Text("Name1"), Text("Name9")));
    }

    [Fact]
    public void DraggingScrollsTheRowsRoundAndStopsAtTheFirstAndLastLevel()
    {
        ServeLevels(12);
        OpenList();
        // The drag is 3 × 0.11 × 480 = 158.4 pixels downward, which moves the list by three
        // levels. The rows are reused in a ring, so Name4 (row index 3) shows Level 04 while Name1
        // has wrapped round to Level 10.
        Scenes.Drag(700, 100, 700, 100 + 3 * .11f * 480);
        Assert.Equal((3, 3), (Sharer.currentLevel, Sharer.currentLevelMenu));
        Assert.Equal(("Level 10", "10.50", "Level 04"), (Text("Name1"), Text("Rating1"), Text("Name4")));
        // A drag far past the end stops at index 11, the last of 12 levels, and the row after it
        // is blank.
        Scenes.Drag(700, 0, 700, 2000);
        Assert.Equal(11, Sharer.currentLevel);
        Assert.Equal(("Level 12", ""), (Text("Name" + (Sharer.currentLevelMenu + 1)), Text("Name" + (Sharer.currentLevelMenu + 2))));
        // Dragging the same distance back stops at the first level.
        Scenes.Drag(700, 2000, 700, 0);
        Assert.Equal((0, 0, "Level 01"), (Sharer.currentLevel, Sharer.currentLevelMenu, Text("Name1")));
    }

    [Fact]
    public void PickingALevelStoresItsNameAndData()
    {
        Serve("levels.txt", "Hill Climb/4.5?Big Drop/3.25?Log Jam/4.8?");
        Serve("Big Drop.txt", "platforms/0,0,6,1");
        OpenList();
        Tap("Name2");
        // Tapping the second row fetches "Big Drop.txt" and stores both the level name and the
        // file contents.
        Assert.Equal(("Big Drop", "platforms/0,0,6,1"), (PlayerPrefs.GetString("DLevelName"), PlayerPrefs.GetString("DLevel")));
        PlayerPrefs.DeleteAll();
        // Once the prefs are cleared, the pick is made again with keys alone, with each key given
        // two frames.
        foreach (string key in new[] { "down", "joystick button 0" })
        {
            Input.keysDown.Add(key);
            Frames(2);
        }
        Assert.Equal("Big Drop", PlayerPrefs.GetString("DLevelName"));
        Tap("Name3");
        Assert.Contains("There was an error getting the Level: 404 Not Found", output.ToString());
        // Log Jam has no file, so its fetch fails and the data stored earlier is kept.
        Assert.Equal("platforms/0,0,6,1", PlayerPrefs.GetString("DLevel"));
    }
}
