/*
 * On Awake, replaces this GUI texture with letter when Input2.isMogaActive() returns true.
 */
using System;

using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class LetterChange : UnityEngine.MonoBehaviour
{
  public UnityEngine.Texture letter;
  public virtual void Awake()
  {
    if (Input2.isMogaActive())
    {
      guiTexture.texture = letter;
    }
  }

  public virtual void Update()
  {
  }
}
