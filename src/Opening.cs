using UnityEngine;

/// <summary>
/// Intro animation holder. When the animation ends, it removes itself and shows the title panel
/// with its buttons hidden until ranking setup shows them.
/// </summary>
public class Opening : MonoBehaviour
{
	public UIPanel
		titlePanel;

	// オープニングスクリーン　ボタン (ボタンはデフォルト非アクティブ）

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame 
	void Update ()
	{
	
	}

	// アニメーションが終了したら実行されるメソッド *　名称は固定で’ OnAnimationEnded' 
	// 引数はない 
	void OnAnimationEnded ()
	{



		// 消す 
		Destroy (gameObject);

		// titlePanelをアクティブ保持 
		titlePanel.gameObject.SetActive (true);

		// UI系は非表示にしておく
		titlePanel.transform.FindChild ("ShowRankingButton").gameObject.SetActive (false);

		titlePanel.transform.FindChild ("StartButton").gameObject.SetActive (false);

	}
}
