using UnityEngine;

/// <summary>
/// Button handler that opens the leaderboard through RankingManager, signing in first if needed.
/// </summary>
public class ShowRankingButton : MonoBehaviour
{
	void OnShowRankingButtonClicked ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("OnShowRankingButtonClicked is called !");
		}
		
		RankingManager.instance.ShowLeaderBoard ();
	}
}
