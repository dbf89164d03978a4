/*
 * Turns off physics collisions between this collider and the wheel's collider at start.
 */
using System;

using UnityEngine;
[Serializable]
public class IgnoreCollision : UnityEngine.MonoBehaviour
{
  public UnityEngine.GameObject wheel;
  public virtual void Start() => Physics.IgnoreCollision(wheel.collider, collider, true);
}
