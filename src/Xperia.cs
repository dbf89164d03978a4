/*
 * Detects the listed Sony Ericsson models and, on them, polls the Android configuration every
 * frame. XperiaOn is true when navigation is not reported hidden, and it is also forced true
 * whenever a Moga controller is active. The first instance persists across scene loads, and later
 * copies are destroyed.
 */
using UnityEngine;
using System;

public class Xperia : MonoBehaviour {
	private AndroidJavaObject currentConfig = null;
	public bool XperiaOn = false;
	/// <summary>
	/// Static, so it survives scene reloads and marks that a persistent instance already exists.
	/// </summary>
	private static bool created = false;
	private int SonyEricssonDevice = 0;
	
	private void InitAndroidConfigLink() {
		using (AndroidJavaClass contextClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject contextObject = contextClass.GetStatic<AndroidJavaObject>("currentActivity");
			currentConfig = contextObject.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration"); 
		}
	}

	public bool CheckForPhoneSlidedStatus() {
		if (currentConfig == null) {
			InitAndroidConfigLink();
		}
		// Android's navigationHidden uses 0 for undefined, 1 for not hidden and 2 for hidden. Both
		// 0 and 2 yield false, while 1 or any other value yields true.
		int hiddenKeyboardType = currentConfig.Get<int>("navigationHidden");
		if (hiddenKeyboardType == 0 || hiddenKeyboardType == 2) {
			return false;
		}
		return true;
	}
	
	void Awake () {
		if (!created) {
			// this is the first instance - make it persist
			DontDestroyOnLoad(this.gameObject);
			created = true;
		} else {
			// this must be a duplicate from a scene reload - DESTROY!
			Destroy(this.gameObject);
		}
		// The device is matched either as an "R800" model containing "Sony Ericsson" or as any
		// model containing "Z1i".
		if ((SystemInfo.deviceModel.Contains("Sony Ericsson") && SystemInfo.deviceModel.Contains("R800")) ||
			SystemInfo.deviceModel.Contains("Z1i")) {
			PlayerPrefs.SetInt("SonyEricssonDevice", 1);
			SonyEricssonDevice = 1;
		}
		else {
			PlayerPrefs.SetInt("SonyEricssonDevice", 0);
			SonyEricssonDevice = 0;
		}
		if (SonyEricssonDevice == 1) {
			InitAndroidConfigLink();
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (SonyEricssonDevice == 1) {
			XperiaOn = CheckForPhoneSlidedStatus();
		} else {
			XperiaOn = false;
		}
		// Checked last, so an active Moga controller overrides the device result for that frame.
		if (Input2.isMogaActive()) {
			XperiaOn = true;
		}
	}
}
