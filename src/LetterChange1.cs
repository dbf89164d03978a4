/*
 * On Awake, replaces this GUI texture with letter only when Input2 reports both isMogaActive and
 * isMogaPro.
 */
using System;

using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class LetterChange1 : UnityEngine.MonoBehaviour
{
  public UnityEngine.Texture letter;
  public virtual void Awake()
  {
    if (Input2.isMogaActive() && Input2.isMogaPro())
    {
      guiTexture.texture = letter;
    }
  }

  public virtual void Update()
  {
  }
}
