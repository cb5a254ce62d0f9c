using UnityEngine;

public class TitleSceneManager : MonoBehaviour
{
	public GameObject titlePanel;

	// ランキングマネージャー初期化 （タイトル画面で SendMessage を使用して、Unityエディタで指定したタイミングで実行する）（初期化後、ボタンを表示する）
	// Authentication (認証) メソッドが非推奨になったため、 
	// InteractiveSetupActivity ダイアログが表示しないようになった
	// そのため、手動で認証を行うために、タイトルシーンのOnClickから呼ばれるようにした　2015/04/24
	void InitRankingManager ()
	{
		// ランキングマネージャーの初期化を行う
		RankingManager.instance.init ();
		
		// The buttons appear only after sign-in has been started, since the opening leaves them
		// hidden.
		titlePanel.transform.FindChild ("ShowRankingButton").gameObject.SetActive (true);
		titlePanel.transform.FindChild ("StartButton").gameObject.SetActive (true);
	}
}
