/*
 * Dims this button in LateUpdate when the main camera's login check fails, or when start is false
 * and the Mode preference is 2. The dimmed color is gray with alpha 0.25, lowered to 0.1 if start
 * is false, or set to 0.5 for OFButton.
 */
using System;

using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class HighScoreOn : UnityEngine.MonoBehaviour
{
  public bool start;
  public bool OFButton;
  public virtual void LateUpdate()
  {
    if (!((OpenFeintController)UnityEngine.Camera.main.GetComponent(typeof(OpenFeintController))).LoggedIn() || (!start && PlayerPrefs.GetInt("Mode") == 2))
    {
      guiTexture.color = Color.gray;
      Color color = guiTexture.color;
      color.a = 0.25f;
      guiTexture.color = color;
      if (!start)
      {
        color = guiTexture.color;
        color.a = 0.1f;
        guiTexture.color = color;
      }

      if (OFButton)
      {
        color = guiTexture.color;
        color.a = 0.5f;
        guiTexture.color = color;
      }

      return;
    }

    if (OFButton)
    {
      Color color = guiTexture.color;
      color.a = 0.5f;
      guiTexture.color = color;
    }
  }
}
