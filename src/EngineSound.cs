/*
 * Plays engine clips in sequence through coroutines that share lastChangeTime. Each coroutine
 * stamps it with its own start time. After every wait it continues only if no later coroutine has
 * restamped it, so the most recent gear or idle request takes over the audio source.
 */
using System;

using System.Collections;

using UnityEngine;
[Serializable]
public class EngineSound : UnityEngine.MonoBehaviour
{
  public UnityEngine.AudioClip idle;
  public UnityEngine.AudioClip gear1;
  public UnityEngine.AudioClip gear2;
  public UnityEngine.AudioClip gear3;
  public UnityEngine.AudioClip idleDown;
  public float lastChangeTime;
  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }

  /// <summary>
  /// Starts gear1 half a second in, then plays gear2 once, and finally loops gear3, unless a later
  /// request supersedes it.
  /// </summary>
  public virtual IEnumerator StartGear1()
  {
    float sTime = UnityEngine.Time.time;
    lastChangeTime = sTime;
    audio.Stop();
    audio.clip = gear1;
    audio.Play();
    audio.time = 0.5f;
    yield return new UnityEngine.WaitForSeconds(audio.clip.length - 0.5f);
    if (lastChangeTime == sTime)
    {
      audio.clip = gear2;
      audio.Play();
      yield return new UnityEngine.WaitForSeconds(audio.clip.length);
      if (lastChangeTime == sTime)
      {
        audio.clip = gear3;
        audio.Play();
        audio.loop = true;
      }
    }
  }

  public virtual IEnumerator StartGear2()
  {
    float sTime = UnityEngine.Time.time;
    lastChangeTime = sTime;
    audio.Stop();
    audio.clip = gear2;
    audio.Play();
    yield return new UnityEngine.WaitForSeconds(audio.clip.length);
    if (lastChangeTime == sTime)
    {
      audio.clip = gear3;
      audio.Play();
      audio.loop = true;
    }
  }

  public virtual IEnumerator BackToIdle()
  {
    float sTime = UnityEngine.Time.time;
    lastChangeTime = sTime;
    audio.clip = idleDown;
    audio.Play();
    audio.time = 1.3f;
    // Playback starts at 1.3 s, so waiting length minus 1.7 s switches to idle 0.4 s before the
    // clip ends. For a 3 s clip, the switch comes after 1.3 s.
    yield return new UnityEngine.WaitForSeconds(audio.clip.length - 1.7f);
    if (lastChangeTime == sTime)
    {
      audio.clip = idle;
      audio.Play();
      audio.loop = true;
    }
  }
}
