/*
 * Shows the rating of one level in a scrolling list row. When the row moves past the top or bottom
 * edge it wraps by 0.99 in screen height and its level slot shifts by nine. The rating is read
 * from the main camera's LevelSharer through its filtered index.
 */
using System;
[Serializable]
public class DownloadMenuRating : UnityEngine.MonoBehaviour
{
  public int startNum;
  private int currentNum;
  public bool levelSet;
  public virtual void Start()
  {
    this.currentNum = startNum;
    guiText.text = "";
  }

  public virtual void Update()
  {
    float posY = transform.position.y;
    // Example: a row with currentNum 3 at y 0.85 jumps to y -0.14 and shows slot 12, and clearing
    // levelSet forces the rating to be reloaded.
    if (posY > 0.84f)
    {
      UnityEngine.Vector3 pos = transform.position;
      pos.y = posY - 0.99f;
      transform.position = pos;
      currentNum += 9;
      guiText.text = "";
      this.levelSet = false;
    }

    if (posY <= -0.15f)
    {
      UnityEngine.Vector3 pos = transform.position;
      pos.y = posY + 0.99f;
      transform.position = pos;
      currentNum -= 9;
      guiText.text = "";
      this.levelSet = false;
    }

    if (!this.levelSet)
    {
      int levelIndex = ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).filtered[currentNum];
      if (((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).levelRatings[levelIndex].Length > 1)
      {
        guiText.text = float.Parse(((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).levelRatings[levelIndex]).ToString("F2");
        this.levelSet = true;
      }
      else if (((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).levelRatings[levelIndex] == "N")
      {
        guiText.text = "";
      }
    }
  }

  public virtual void ResetMenuToUnset()
  {
    guiText.text = "";
    this.levelSet = false;
  }
}
