/*
 * Downloads the list of shared levels into name and rating arrays, scrolls the DownloadMenu rows
 * with vertical drags, and on setLevelDetails saves one downloaded level to PlayerPrefs. Awake
 * sets nine empty entries; Start later resizes the arrays to the level count plus nine and fills
 * them, or only prints the error.
 */
using System;

using System.Collections;

using UnityEngine;
[Serializable]
public class LevelSharer : UnityEngine.MonoBehaviour
{
  public System.String[] levelNames;
  public System.String[] levelRatings;
  public int[] filtered;
  public int currentLevel;
  public int currentLevelMenu;
  private System.String levelsUrl;
  private int levelCount;
  private float scroll;
  private float dragY;
  public LevelSharer()
  {
    this.levelsUrl = "http://games.example/BikeTrials/Levels/";
  }

  public virtual void Awake()
  {
    SizeLevels(9);
  }

  public virtual IEnumerator Start()
  {
    WWW levels_get = new UnityEngine.WWW(this.levelsUrl + "levels.txt");
    yield return levels_get;
    if (!String.IsNullOrEmpty(levels_get.error))
    {
      print("There was an error getting the Levels: " + levels_get.error);
    }
    else
    {
      // Entries are split on '?', and the part after the last one is not counted: "a/4?b/3?" gives
      // levelCount 2, with name a rated 4 and name b rated 3.
      string[] levels = levels_get.text.Split(new char[]{'?'});
      this.levelCount = levels.Length - 1;
      SizeLevels(this.levelCount + 9);
      int i = 0;
      while (i < this.levelNames.Length)
      {
        if (i < this.levelCount)
        {
          string[] level = levels[i].Split(new char[]{'/'});
          this.levelNames[i] = level[0];
          this.levelRatings[i] = level[1];
        }
        else
        {
          this.levelNames[i] = "N";
          this.levelRatings[i] = "N";
        }

        i++;
      }

      // A list with no '?' at all, such as an empty file, gives levelCount 0 and this message in
      // the first slot.
      if (this.levelCount == 0)
      {
        this.levelNames[0] = "No Results Found";
      }
    }
  }

  // Names start empty, so the rows keep their "Loading Level n..." text until the list is in.
  private void SizeLevels(int size)
  {
    this.levelNames = new string[size];
    this.levelRatings = new string[size];
    this.filtered = new int[size];
    int i = 0;
    while (i < size)
    {
      this.levelNames[i] = "";
      this.levelRatings[i] = "";
      this.filtered[i] = i;
      i++;
    }
  }

  // A vertical drag scrolls the rows, from the first level to the last one in the top slot; the
  // rows wrap round by themselves.
  public virtual void Update()
  {
    // The first frame of a touch only records its height in dragY, so a new touch does not jump by
    // the distance from where the last one ended.
    if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
    {
      float target = this.scroll + (Input.mousePosition.y - this.dragY) / Screen.height;
      // Scroll stays between 0 and (levelCount − 1) × .11, one row step per level: 20 levels allow
      // up to 2.09, bringing the 20th level to the top row.
      target = Math.Max(0, Math.Min(target, Math.Max(this.levelCount - 1, 0) * 0.11f));
      foreach (Transform row in GameObject.Find("DownloadMenu").transform)
      {
        Vector3 pos = row.position;
        pos.y += target - this.scroll;
        row.position = pos;
      }

      this.scroll = target;
    }

    this.dragY = Input.mousePosition.y;
  }

  public virtual IEnumerator setLevelDetails(string name, int num)
  {
    WWW level_get = new UnityEngine.WWW(this.levelsUrl + name + ".txt");
    yield return level_get;
    if (!String.IsNullOrEmpty(level_get.error))
    {
      print("There was an error getting the Level: " + level_get.error);
    }
    else
    {
      PlayerPrefs.SetString("DLevelName", name);
      PlayerPrefs.SetString("DLevel", level_get.text);
    }
  }
}
