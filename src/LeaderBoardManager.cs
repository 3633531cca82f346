/*
 * Wraps Google Play Games sign-in and leaderboard calls in static methods: Awake activates the
 * platform, Init stores the sign-in result in LoggedOn, and PostScore and ShowLeaderboard use the
 * same leaderboard ID string.
 */
using UnityEngine;

using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class LeaderBoardManager : MonoBehaviour {

	public static bool LoggedOn;

	void Awake (){
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate makes PlayGamesPlatform the Social.Active platform, which the cast in
		// ShowLeaderboard needs.
		PlayGamesPlatform.Activate();
	}

	public static void Init() {

		Social.localUser.Authenticate((bool success) => {
			LoggedOn = success;
		});
	}
	
	public static void PostScore(int _score) {

		Social.ReportScore (_score, "YOUR_LEADERBOARD_ID", (bool success) => {		
			
		});
		
	}
	
	public static void ShowLeaderboard() {
		
		// Signs in again before showing the leaderboard; the UI only opens if sign-in succeeds.
		Social.localUser.Authenticate((bool success) => {
            if (success)
            {
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            }
        });
	}



}
