/*
 * Holds three strings built from arbitrary objects. Each constructor argument that is not already
 * a string goes through the Boo runtime's coercion before the cast, so callers may pass numbers or
 * other values, while a string argument is stored as it is.
 */
using System;

using UnityEngine;
[Serializable]
public class BSG
{
  public System.String b;
  public System.String s;
  public System.String g;
  public BSG(System.Object B, System.Object S, System.Object G)
  {
    object bValue = B;
    if (!(B is System.String))
    {
      bValue = Boo.Lang.Runtime.RuntimeServices.Coerce(bValue, typeof(System.String));
    }

    this.b = (System.String)bValue;
    object sValue = S;
    if (!(S is System.String))
    {
      sValue = Boo.Lang.Runtime.RuntimeServices.Coerce(sValue, typeof(System.String));
    }

    this.s = (System.String)sValue;
    object gValue = G;
    if (!(G is System.String))
    {
      gValue = Boo.Lang.Runtime.RuntimeServices.Coerce(gValue, typeof(System.String));
    }

    this.g = (System.String)gValue;
  }
}
