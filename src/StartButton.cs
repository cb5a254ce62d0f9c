/*
 * Both handlers reload GameScene. Restart also hides the ad through the GameSceneManager that
 * changePhaseToGameOver assigns to the restart button.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
	public  GameSceneManager gameSceneManager;
	
	// 開始ボタンが「OnClick」されたとき
	void OnStartButtonClicked ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("OnStartButtonClicked is called !");
		}
		
		Application.LoadLevel ("GameScene");
	}

	// リスタートボタンが「OnClick」されたとき
	void OnRestartButtonClicked ()
	{
		if (Debug.isDebugBuild) {
			Debug.Log ("OnRestartButtonClicked is called !");
		}

		gameSceneManager.hideAd ();

		Application.LoadLevel ("GameScene");
	}
}
