/*
 * A persistent singleton over Unity's Social API, backed by Google Play Games. Authenticate
 * activates the platform and signs in once. reportScoreToBoard sends the "MaxScore" stored by
 * GameSceneManager, signing in first if needed. ShowLeaderBoard opens the leaderboard UI, or only
 * starts sign-in when not yet authenticated.
 */
using UnityEngine;
using GooglePlayGames;

public class RankingManager : MonoBehaviour
{
	static RankingManager mInstance = null;

	/// <summary>
	/// Set before a sign-in request and cleared in its callback, so calls made while a request is
	/// pending are ignored.
	/// </summary>
	bool mAuthenticating;
	
	public bool Authenticated {
		get {
			return Social.Active.localUser.authenticated;
		}
	}
	
	public string LeaderBoardId {
		get {
			return "YOUR_LEADERBOARD_ID";
		}
	}
	
	public void Awake ()
	{
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
	
	public static RankingManager instance {
		get {
			return(mInstance);
		}
	}
	
	public void Authenticate ()
	{
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning ("Ignoring repeated call to Authenticate().");
			return;
		}
		
		// Activate the Google Play Games platform
		mAuthenticating = true;
		PlayGamesPlatform.Activate ();
		PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI (LeaderBoardId);
		Social.localUser.Authenticate ((bool success) => {
			mAuthenticating = false;
			if (success) {
				Debug.LogWarning ("Authentication successful @ Android");
			} else {
				Debug.LogWarning ("Failed to authenticate @ Android");
			}
		});
	}

	// Use this for initialization
	public void init ()
	{
		Authenticate ();
	}
		
		void ProcessAuthentication (bool success)
		{
			mAuthenticating = false;
			if (success) {
				Debug.Log ("Authentication successful @ Android");
			} else {
				Debug.Log ("Failed to authenticate @ Android");
		
			}
		}
			

	// スコアの報告 	
	public void reportScoreToBoard ()
	{
		if (Authenticated) {
			ReportScore (true);
		} else {
			// The sign-in result is passed to ReportScore as success.
			Social.localUser.Authenticate (ReportScore);
		}

	}		

	void ReportScore (bool success)
	{

		// In the editor nothing is reported, even after a successful sign-in.
		if (Application.isEditor) {
			return;	
		}

		if (success) {
			Debug.Log ("Sucess ReportScore");
			// Reads the stored best from PlayerPrefs, which GameSceneManager writes before calling
			// reportScoreToBoard.
			Social.ReportScore (PlayerPrefs.GetInt ("MaxScore"), LeaderBoardId, ReportScoreCallback);
				
			
		} else {
			Debug.Log ("Fail ReportScore");
		}
	}
		
		void ReportScoreCallback (bool result)
		{
			if (result) {
				Debug.Log ("Successfully reported MaxScore : " + PlayerPrefs.GetInt ("MaxScore"));
			} else {
				Debug.Log ("Failed to report MaxScore");
			}
		}

		// リーダーボード（ランキング）画面を表示
		public void ShowLeaderBoard ()
		{
			if (Authenticated) {
				Social.ShowLeaderboardUI ();
			} else {
				// Without sign-in this only authenticates; the leaderboard is not shown in this
				// call.
				Authenticate ();
			}
		}

}
