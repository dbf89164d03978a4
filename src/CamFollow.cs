/*
 * Each LateUpdate puts its object at target's position plus the offset (x, y, z); without a target
 * it stays.
 */
using System;

using UnityEngine;
[Serializable]
public class CamFollow : UnityEngine.MonoBehaviour
{
  public UnityEngine.Transform target;
  public float x;
  public float y;
  public float z;
  public virtual void LateUpdate()
  {
    if (target)
    {
      transform.position = target.position + new Vector3(x, y, z);
    }
  }
}
