/*
 * Each frame records accelerometer extremes and the truncated x angular velocity of BW's
 * rigidbody. It then writes to a GUI text two values taken from the camera ray under the mouse.
 */
using System;

using UnityEngine;
[Serializable]
public class GuiEditor : UnityEngine.MonoBehaviour
{
  public UnityEngine.GUIText gui;
  public UnityEngine.GameObject BW;
  public UnityEngine.GameObject Bs;
  public int ranint = 22;
  private float x1;
  private float x2;
  private float y1;
  private float y2;
  private float z1;
  private float z2;
  private float x;
  private float y;
  private float z;
  public virtual void Update()
  {
    ranint = (int)BW.rigidbody.angularVelocity.x;
    x = Input.acceleration.x;
    y = Input.acceleration.y;
    z = Input.acceleration.z;
    // Running minima go to x1, y1 and z1, and maxima to x2, y2 and z2. Since they start at zero, a
    // reading only replaces the side it goes beyond.
    if (x < x1)
    {
      x1 = x;
    }

    if (x > x2)
    {
      x2 = x;
    }

    if (y < y1)
    {
      y1 = y;
    }

    if (y > y2)
    {
      y2 = y;
    }

    if (z < z1)
    {
      z1 = z;
    }

    if (z > z2)
    {
      z2 = z;
    }

    if (Input.touchCount > 0)
    {
      x = Input.GetTouch(0).position.x;
      y = Input.GetTouch(0).position.y;
    }

    if (Input.touchCount > 1)
    {
      x1 = Input.GetTouch(1).position.x;
      y1 = Input.GetTouch(1).position.y;
    }

    x = -0.19f;
    y = 0.99666667f;
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    // x is the point on the ray at distance origin.x divided by the absolute value of direction.x,
    // and y is the ray's x direction; both are shown to two decimals.
    x = ray.GetPoint(ray.origin.x / Mathf.Abs(ray.direction.x)).x;
    y = ray.direction.x;
    gui.text = "x0= " + x.ToString("F2") + ", y0= " + y.ToString("F2");
  }
}
