/*
 * At start, moves its object to pos1 when the saved BPos is 1, to pos2 when it is 2, and leaves it
 * otherwise.
 */
using System;

using UnityEngine;
[Serializable]
public class ArrowPosition : UnityEngine.MonoBehaviour
{
  public UnityEngine.Vector3 pos1;
  public UnityEngine.Vector3 pos2;
  public virtual void Start()
  {
    MoveArrows();
  }

  public virtual void MoveArrows()
  {
    if (PlayerPrefs.GetInt("BPos") == 1)
    {
      transform.position = pos1;
    }

    if (PlayerPrefs.GetInt("BPos") == 2)
    {
      transform.position = pos2;
    }
  }
}
