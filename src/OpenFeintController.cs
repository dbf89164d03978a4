/*
 * Maps level names to leaderboard ids and forwards scores and leaderboard views to HeyzapLib.
 * Start fills the shared static map, so it must run before any static method that looks up a
 * level; otherwise the lookup throws KeyNotFoundException. Submissions and per-level views run
 * only while the PlayerPrefs int "HideZ" is 1, the same flag that LoggedIn reports.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenFeintController : MonoBehaviour {
	private const string appName = "GnarBike Trials"; // use your own app name
	private const string key = "YOUR_APP_KEY"; // use your own key
	private const string secret = "YOUR_APP_SECRET"; // use your own secret
	private const string id = "YOUR_GAME_ID"; // use your own game id

	//These are the leaderboard IDs.
	public static Dictionary<string,string> levelMapping = new Dictionary<string, string>();
	
	void Start () {
		// Dictionary.Add throws ArgumentException on a duplicate key, so clearing first lets Start
		// run again for another instance without failing.
		levelMapping.Clear();
		levelMapping.Add ("Level 1", "3wC");
		levelMapping.Add ("Level 2", "3Qt");
		levelMapping.Add ("Level 3", "3Qg");
		levelMapping.Add ("Level 4", "3QU");
		levelMapping.Add ("Level 5", "3Qr");
		levelMapping.Add ("Level 6", "3QM");
		levelMapping.Add ("Level 7", "3Qe");
		levelMapping.Add ("Level 8", "35z");
		levelMapping.Add ("Level 9", "35u");
		levelMapping.Add ("Level 10", "352");
		levelMapping.Add ("Level 11", "35k");
		levelMapping.Add ("Level 12", "354");
		levelMapping.Add ("Level 13", "3pN");
		levelMapping.Add ("Level 14", "3pS");
		levelMapping.Add ("Level 15", "3pp");
		levelMapping.Add ("Level 16", "3pK");
		levelMapping.Add ("Level 17", "3po");
		levelMapping.Add ("Level 18", "3pG");
		levelMapping.Add ("Level 19", "3jf");
		levelMapping.Add ("Level 20", "3jd");
		levelMapping.Add ("Level 21", "3jQ");
		levelMapping.Add ("Level 22", "3jc");
		levelMapping.Add ("Level 23", "3jm");
		levelMapping.Add ("Level 24", "3jD");
		levelMapping.Add ("Level 25", "3uR");
		levelMapping.Add ("Level 26", "3u8");
		levelMapping.Add ("Level 27", "3u9");
		levelMapping.Add ("Level 28", "3u7");
		levelMapping.Add ("Level 29", "3uV");
		levelMapping.Add ("Level 30", "3uC");
		levelMapping.Add ("Level 31", "3lt");
		levelMapping.Add ("Level 32", "3lg");
		levelMapping.Add ("Level 33", "3lU");
		levelMapping.Add ("Level 34", "3lr");
		levelMapping.Add ("Level 35", "3lM");
		levelMapping.Add ("Level 36", "3le");
		levelMapping.Add ("Level 37", "3r3");
		levelMapping.Add ("Level 38", "3ri");
		levelMapping.Add ("Level 39", "3rz");
		levelMapping.Add ("Level 40", "3ru");
		levelMapping.Add ("Level 41", "3r2");
		levelMapping.Add ("Level 42", "3rk");
		levelMapping.Add ("Level 43", "3r4");
		levelMapping.Add ("Level 44", "3sN");
		levelMapping.Add ("Level 45", "3sS");
		levelMapping.Add ("Pro Level 1", "3sp");
		levelMapping.Add ("Pro Level 2", "3sK");
		levelMapping.Add ("Pro Level 3", "3so");
		levelMapping.Add ("Pro Level 4", "3sG");
		levelMapping.Add ("Pro Level 5", "37f");
		levelMapping.Add ("Pro Level 6", "37d");
		levelMapping.Add ("Pro Level 7", "37Q");
		levelMapping.Add ("Pro Level 8", "37c");
		levelMapping.Add ("Pro Level 9", "37m");
		levelMapping.Add ("Pro Level 10", "37D");
		levelMapping.Add ("Pro Level 11", "3bR");
		levelMapping.Add ("Pro Level 12", "3b8");
		levelMapping.Add ("Pro Level 13", "3b9");
		levelMapping.Add ("Pro Level 14", "3b7");
		levelMapping.Add ("Pro Level 15", "3bV");
		levelMapping.Add ("Pro Level 16", "3bC");
		levelMapping.Add ("Pro Level 17", "3ct");
		levelMapping.Add ("Pro Level 18", "3cg");
		levelMapping.Add ("Pro Level 19", "3cU");
		levelMapping.Add ("Pro Level 20", "3cr");
		levelMapping.Add ("Pro Level 21", "3cM");
		levelMapping.Add ("Pro Level 22", "3ce");
		levelMapping.Add ("Pro Level 23", "3P3");
		levelMapping.Add ("Pro Level 24", "3Pi");
		levelMapping.Add ("Pro Level 25", "3Pz");
		levelMapping.Add ("Pro Level 26", "3Pu");
		levelMapping.Add ("Pro Level 27", "3P2");
		levelMapping.Add ("Pro Level 28", "3Pk");
		levelMapping.Add ("Pro Level 29", "3P4");
		levelMapping.Add ("Pro Level 30", "3KN");

		levelMapping.Add ("Expert", "3KS");

		// The flags are set on every start, whatever HideZ holds. The library is loaded only when
		// HideZ is 1, the same check that guards submission and per-level views.
		HeyzapLib.setFlags(8388608);
		if (PlayerPrefs.GetInt ("HideZ") == 1) {
			HeyzapLib.load();
		}
	}

	public static void UnlockAward(int score){
	}
	
	/// <summary>
	/// The lookup sits inside the HideZ check, so an unknown leaderboard name throws only when
	/// HideZ is 1. For example, ReportScore(1234, "12.34", "Level 2") submits "1234" with the
	/// display text "12.34 Seconds" to the id mapped for "Level 2".
	/// </summary>
	public static void ReportScore(int score, string scoreT, string leaderboard){
		if (PlayerPrefs.GetInt ("HideZ") == 1) {
			HeyzapLib.submitScore(score.ToString(), scoreT + " Seconds", levelMapping[leaderboard]);
		}
	}

	/// <summary>
	/// Always uses the "Expert" entry and passes scoreT unchanged, without the " Seconds" suffix.
	/// </summary>
	public static void ReportScoreExpert(int score, string scoreT){
		if (PlayerPrefs.GetInt ("HideZ") == 1) {
			HeyzapLib.submitScore(score.ToString(), scoreT, levelMapping["Expert"]);
		}
	}
	
	/// <summary>
	/// Opens the general leaderboard list without checking HideZ; ViewDashboard2 makes the same
	/// call.
	/// </summary>
	public static void ViewDashboard(){
		HeyzapLib.showLeaderboards();
	}

	public static void ViewDashboard2(){
		HeyzapLib.showLeaderboards();
	}

	/// <summary>
	/// Opens one level's board and uses the same key rule and HideZ guard as ReportScore.
	/// </summary>
	public static void ViewLevelDashboard(string leaderboard){
		if (PlayerPrefs.GetInt ("HideZ") == 1) {
			HeyzapLib.showLeaderboards(levelMapping[leaderboard]);
		}
	}
	
	
	/// <summary>
	/// Reads only the stored flag. Unlike the other members it is an instance method, so callers
	/// need a component reference.
	/// </summary>
	public bool LoggedIn(){
		return PlayerPrefs.GetInt ("HideZ") == 1;
	}
}
