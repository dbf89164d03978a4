/*
 * Uses Android Java calls to read the current activity's display metrics. It stores 1 in the
 * PlayerPrefs key "Tablet" when the screen is wider or taller than five inches, and 0 otherwise.
 */
using System;

using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class FirstStart2 : UnityEngine.MonoBehaviour
{
  public virtual void Start()
  {
    var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    var metrics = new AndroidJavaObject("android.util.DisplayMetrics", new object[0]);
    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager", new object[0]);
    AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay", new object[0]);
    display.Call("getMetrics", new object[]{metrics});
    int heightPixels = metrics.Get<int>("heightPixels");
    int widthPixels = metrics.Get<int>("widthPixels");
    float xdpi = metrics.Get<float>("xdpi");
    float ydpi = metrics.Get<float>("ydpi");
    // Physical size is pixels divided by dots per inch. For example, 1280 px at 213 dpi is about
    // 6.0 inches and counts as a tablet, while 800 px at 240 dpi is 3.3 inches.
    float widthInches = UnityBuiltins.parseFloat(widthPixels) / xdpi;
    float heightInches = UnityBuiltins.parseFloat(heightPixels) / ydpi;
    if (widthInches > 5 || heightInches > 5)
    {
      PlayerPrefs.SetInt("Tablet", 1);
    }
    else
    {
      PlayerPrefs.SetInt("Tablet", 0);
    }
  }
}
