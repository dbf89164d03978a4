/*
 * Each up or down key press moves its object .11 of the screen, without bounds; xPos gives its
 * centre in pixels and xTap the pad's first button.
 */
using System;

using UnityEngine;
[Serializable]
public class XperiaDownloadMenu : UnityEngine.MonoBehaviour
{
  public UnityEngine.Vector3 xPos
  {
    get { return new Vector3(transform.position.x * Screen.width, transform.position.y * Screen.height, 0); }
  }

  public bool xTap
  {
    get { return Input.GetKeyDown("joystick button 0"); }
  }

  public virtual void Update()
  {
    Vector3 pos = transform.position;
    if (Input.GetKeyDown("up"))
    {
      pos.y += 0.11f;
    }

    if (Input.GetKeyDown("down"))
    {
      pos.y -= 0.11f;
    }

    transform.position = pos;
  }
}
