/*
 * Restores saved player preferences from the server. Clicking this texture while the label reads
 * "Download Scores" fetches a text file named after the device's unique identifier. Each entry in
 * that file is written into PlayerPrefs, and the two labels show progress and the result.
 */
using System;

using System.Collections;

using UnityEngine;
[Serializable]
public class DownloadScores : UnityEngine.MonoBehaviour
{
  private System.String getSaveUrl;
  private System.String secretKey;
  private System.String uploadSUrl;
  private System.String FileSave;
  public UnityEngine.GUIText gui1;
  public UnityEngine.GUIText gui2;
  public DownloadScores()
  {
    this.getSaveUrl = "http://games.example/BikeTrials/Levels/Saves/";
    this.secretKey = "SECRET_KEY_PLACEHOLDER";
    this.uploadSUrl = "http://games.example/BikeTrials/Levels/uploadSave.php?";
  }

  public virtual void Update()
  {
    // Checking the label blocks repeat clicks, because DownloadSave changes the label and only a
    // failure puts it back.
    if (UnityEngine.Input.GetMouseButtonDown(0) && gui1.text == "Download Scores" && guiTexture.HitTest(UnityEngine.Input.mousePosition))
    {
      StartCoroutine_Auto(DownloadSave());
    }
  }

  public virtual IEnumerator DownloadSave()
  {
    gui1.text = "Downloading...";
    gui2.text = "Please wait";
    this.FileSave = "";
    WWW hs_get = new UnityEngine.WWW(this.getSaveUrl + SystemInfo.deviceUniqueIdentifier + ".txt");
    yield return hs_get;
    if (!String.IsNullOrEmpty(hs_get.error))
    {
      print("There was an error getting the Levels: " + hs_get.error);
      gui1.text = "Download Scores";
      gui2.text = "Failed, try again";
    }
    else
    {
      // Each entry ends with '?', so the piece after the last one is skipped, and each entry has
      // the form type/key/value. Example: "f/Best/12.5?i/Coins/3?" sets float Best to 12.5 and int
      // Coins to 3. An entry with an unknown type is ignored.
      string[] prefs = hs_get.text.Split(new char[]{'?'});
      int i = 0;
      while (i < prefs.Length - 1)
      {
        string[] pref = prefs[i].Split(new char[]{'/'});
        if (pref[0] == "f")
        {
          PlayerPrefs.SetFloat(pref[1], float.Parse(pref[2]));
        }

        if (pref[0] == "i")
        {
          PlayerPrefs.SetInt(pref[1], int.Parse(pref[2]));
        }

        if (pref[0] == "s")
        {
          PlayerPrefs.SetString(pref[1], pref[2]);
        }

        i++;
      }

      gui1.text = "Downloaded";
      gui2.text = "Successfully";
    }
  }
}
