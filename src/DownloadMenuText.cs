/*
 * Shows one level name in a scrolling download list and sends that level when it is tapped. Rows
 * wrap like the rating column, shifting their slot by nine, and read names from the main camera's
 * LevelSharer through its filtered index. Each Update repositions the row, marks the row in the
 * top band as the current level, and loads the name. It then runs TouchDetect and starts
 * LevelSharer.setLevelDetails on a release or a highlighter tap over the text.
 */
using System;

using UnityEngine;
[Serializable]
public class DownloadMenuText : UnityEngine.MonoBehaviour
{
  public int startNum;
  private int currentNum;
  public bool touchDown;
  public bool touchDown2;
  public bool touchUp;
  public bool touchTap;
  public float touchTime;
  public UnityEngine.Vector2 touchPos;
  public UnityEngine.Vector2 touchLPos;
  public UnityEngine.Touch touch1;
  public bool levelSet;
  public virtual void Start()
  {
    this.currentNum = startNum;
    guiText.text = "Loading Level " + this.currentNum.ToString() + "...";
  }

  public virtual void Update()
  {
    float posY = transform.position.y;
    if (posY >= 0.85f)
    {
      Vector3 pos = transform.position;
      pos.y = posY - 0.99f;
      transform.position = pos;
      currentNum += 9;
      guiText.text = "Loading Level " + this.currentNum.ToString() + "...";
      this.levelSet = false;
    }

    if (posY < -0.14f)
    {
      Vector3 pos = transform.position;
      pos.y = posY + 0.99f;
      transform.position = pos;
      currentNum -= 9;
      guiText.text = "Loading Level " + this.currentNum.ToString() + "...";
      this.levelSet = false;
    }

    // Only the row in the band from 0.74 up to 0.85 reports its slot and its startNum as the
    // current level.
    if (posY < 0.85f && posY >= 0.74f)
    {
      ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).currentLevel = currentNum;
      ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).currentLevelMenu = startNum;
    }

    if (!this.levelSet)
    {
      int levelIndex = ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).filtered[currentNum];
      // A name of two characters or fewer, other than "N", keeps levelSet false, so the name is
      // fetched again next frame.
      if (((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).levelNames[levelIndex].Length > 2)
      {
        guiText.text = ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).levelNames[levelIndex];
        this.levelSet = true;
        // The search prompt and the no-result message are shown but left unset, so they are never
        // sent as a level.
        if (guiText.text == "Enter Search Here" || guiText.text == "No Results Found")
        {
          this.levelSet = false;
        }
      }
      else if (((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).levelNames[levelIndex] == "N")
      {
        guiText.text = "";
      }
    }

    TouchDetect();
    // touchUp holds only for the frame after release, and touchLPos is the last pressed position,
    // so this fires once per release over the text.
    if (this.levelSet && this.touchUp && guiText.HitTest(touchLPos))
    {
      UnityEngine.Debug.Log("Sending Level " + guiText.text);
      ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).StartCoroutine_Auto(((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).setLevelDetails(guiText.text, currentNum));
    }

    // This is the same send path for a tap reported by the component on the highlighter object,
    // hit-tested at the position that component reports.
    if (this.levelSet && ((XperiaDownloadMenu)UnityEngine.GameObject.Find("XperiaHighlighter").GetComponent(typeof(XperiaDownloadMenu))).xTap && guiText.HitTest(((XperiaDownloadMenu)UnityEngine.GameObject.Find("XperiaHighlighter").GetComponent(typeof(XperiaDownloadMenu))).xPos))
    {
      UnityEngine.Debug.Log("Sending Level " + guiText.text);
      ((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).StartCoroutine_Auto(((LevelSharer)UnityEngine.Camera.main.GetComponent(typeof(LevelSharer))).setLevelDetails(guiText.text, currentNum));
    }
  }

  public virtual void ResetMenuToUnset()
  {
    guiText.text = "Loading Level " + this.currentNum.ToString() + "...";
    this.levelSet = false;
  }

  public virtual void TouchDetect()
  {
    // Release branch: touchUp copies touchDown2 from the previous frame, so it is true for exactly
    // one frame after a press ends.
    if (UnityEngine.Input.touchCount <= 0 && !UnityEngine.Input.GetMouseButton(0))
    {
      this.touchUp = false;
      if (this.touchDown2)
      {
        this.touchUp = true;
      }

      this.touchDown = false;
      this.touchDown2 = false;
      this.touchTap = false;
    }

    if (UnityEngine.Input.touchCount > 0 || UnityEngine.Input.GetMouseButton(0))
    {
      // While a press is held, touchDown is true only on its first frame, and touchDown2 stays
      // latched until release.
      if (this.touchDown)
      {
        this.touchDown = false;
      }

      if (!this.touchDown2)
      {
        this.touchDown = true;
        this.touchDown2 = true;
      }

      this.touchLPos = UnityEngine.Input.mousePosition;
    }

    if (this.touchDown)
    {
      this.touchPos = UnityEngine.Input.mousePosition;
      this.touchTime = UnityEngine.Time.time;
    }

    // A tap is a release within one second of the press and within 20 pixels of the press
    // position.
    if (this.touchUp && UnityEngine.Time.time - this.touchTime < 1 && UnityEngine.Vector2.Distance(this.touchPos, this.touchLPos) < 20)
    {
      this.touchTap = true;
    }
  }
}
