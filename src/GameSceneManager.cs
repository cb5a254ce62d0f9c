/*
 * Runs the game scene as a three-phase state machine. Ready waits two seconds and then spawns the
 * player. Playing adds one to the run distance every 0.3 s and recomputes the score from coins
 * plus distance. GameOver counts the panel's score up frame by frame. Runner triggers
 * changePhaseToGameOver, and Land, Runner and LandManager poll isPlaying and getRunDistance
 * through this object. The best score is kept in PlayerPrefs under "MaxScore", the same key
 * RankingManager reads when reporting.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour
{

	public int
		coinNum;
	public int
		runDistance;
	float
		elapsedTime;
	float
		totalElapsedTime;
	public LandManager
		landManager;
	public GameObject
		playerPrefab;
	/// <summary>
	/// The first instance to run Awake wins; any later duplicate destroys its own GameObject.
	/// </summary>
	static GameSceneManager
		mInstance = null;
	public GameObject
		gameoverPrefab;
	public GameObject
		gameoverPanelPrefab;
	public int
		maxScore;
	public GameObject
		hitEffectPrefab;
	public int
		score;
	/// <summary>
	/// Value shown on the game-over panel, advanced by updateGameOver until it equals score.
	/// </summary>
	public int
		scoreForView;
	GameObject
		playerObject;
	public UILabel
		coinLabel;
	public UILabel
		scoreLabel;
	GameObject
		gameOverPanelObject;
	public enum Phase
	{
		Ready,
		Playing,
		GameOver}

	;
	/// <summary>
	/// Best score before this run, saved before maxScore is overwritten, so the panel can tell when
	/// the counting value passes the old record.
	/// </summary>
	int
		previousMaxScore;
	public Phase phase { get; private set; } 

	public void Awake ()
	{
		Application.targetFrameRate = 60;	
		// フレームレートを60fpsに設定 


		// 多重起動対策 
		if (mInstance == null) {
			mInstance = this; 
		} else {
			Destroy (gameObject);
		}
		
	}

	public static GameSceneManager instance {
		get{ 
			return(mInstance);
		}
	}

	void Start ()
	{
		phase = Phase.Ready;
		// PlayerPrefs.GetInt returns 0 when the key is absent, so a first run starts with a max of
		// 0.
		maxScore = PlayerPrefs.GetInt ("MaxScore");
		hideAd ();
		scoreForView = 0;
	}

	// Update is called once per frame


	void Update ()
	{	
	// Accumulates in every phase and is returned by getElapsedTime.
	totalElapsedTime += Time.deltaTime;


		switch (this.phase) {
		case Phase.Ready:
			updateReady ();	
			break;
		case Phase.Playing:
			updatePlaying ();	
			break;
		case Phase.GameOver:
			updateGameOver ();	
			break;
		}


	}

	void updateGameOver ()
	{

		// Stops once the counter has reached score; with a score of 0 the panel keeps the "0"
		// written at game over.
		if (scoreForView >= score) {
			return;	
		}
		gameOverPanelObject.transform.FindChild ("ScoreLabel").GetComponent<UILabel> ().text =
			scoreForView.ToString ();

		if (previousMaxScore < scoreForView) {
			gameOverPanelObject.transform.FindChild ("MaxScoreLabel").GetComponent<UILabel> ().text =
				scoreForView.ToString ();
		}

		// The integer step keeps the count-up to about 60 frames, and the +1 keeps it at least 1
		// for scores under 60. For example, score 300 gives a step of 6 and finishes in 50 frames;
		// score 45 gives a step of 1 and takes 45 frames.
		int wk = score / 60 + 1;

		scoreForView += wk;

		// Clamps the overshoot: for score 125 the step is 3, so after 41 frames the counter is
		// 123, the next step gives 126, and it is set to 125.
		if (scoreForView >= score) {
			scoreForView = score;	
			gameOverPanelObject.transform.FindChild ("ScoreLabel").GetComponent<UILabel> ().text =
			scoreForView.ToString ();

			if (previousMaxScore < scoreForView) {
			gameOverPanelObject.transform.FindChild ("MaxScoreLabel").GetComponent<UILabel> ().text =
				scoreForView.ToString ();
			}
		}

	}

	void updateReady ()
	{
		// elapsedTime is shared with updatePlaying; resetting it on the switch starts the 0.3 s
		// distance timer from zero.
		this.elapsedTime += Time.deltaTime;

		if (this.elapsedTime >= 2.0) {
			this.elapsedTime = 0;	
			this.phase = Phase.Playing;
			// The player exists only from this transition on, so playerObject is null during
			// Ready.
			playerObject = Instantiate (playerPrefab) as GameObject;
		}
	}

	void updatePlaying ()
	{
		// Each coin is worth 1. The score is computed before this frame's distance increment, so
		// the label lags the distance by one frame.
		this.score = this.coinNum * 1 + this.runDistance;

		// データ更新		
		this.elapsedTime += Time.deltaTime;		

		// About 3.3 distance per second; LandManager.calcSpeed raises the scroll speed from this
		// value.
		if (this.elapsedTime >= 0.3f) {
			this.runDistance++;
			this.elapsedTime = 0;
		}

		drawScoreLabel ();
	}

	void DrawDebugSpeedLabel ()
	{
		// 画面表示更新
		transform.FindChild ("DebugLabels").FindChild ("DebugSpeedLabel").GetComponent<GUIText> ().text = landManager.calcSpeed ()
			.ToString ();		
	}

	void DrawDebugJumpNumLabel ()
	{


		if (!playerObject) {
			return;
		}
		transform.FindChild ("DebugLabels").FindChild ("DebugJumpNumLabel").GetComponent<GUIText> ().text = "JumpNum : " + playerObject.GetComponent<Runner> ().jumpNum;

	
	}

	void DrawDebugIsOnFloorLabel ()
	{
	
		
		string 
			val = "";


		// A null or destroyed player tests false here, so the label shows "false".
		if (playerObject && playerObject.GetComponent<Runner> ().isOnFloor) {
			val = "true";	
		} else {
			val = "false";	
		}


		transform.FindChild ("DebugLabels").FindChild ("DebugIsOnFloorLabel").GetComponent<GUIText> ().text = "isOnFloor : " + val;

		
	}

	void DrawDebugScoreLabel ()
	{
		// 画面表示更新
		transform.FindChild ("DebugLabels").FindChild ("DebugScoreLabel").GetComponent<GUIText> ().text = maxScore.ToString ();

	}

	void drawCoinLabel ()
	{
		coinLabel.text = coinNum.ToString ();
	}

	void drawScoreLabel ()
	{
		scoreLabel.text = score.ToString ();
	}

	public void showAd ()
	{
		// Ad calls are skipped in the editor, so AdMobManager is not used there.
		if (Application.isEditor) {
			return;	
		}
		AdMobManager.instance.show ();
	}

	public void hideAd ()
	{
		if (Application.isEditor) {
			return;	
		}
		AdMobManager.instance.hide ();
	}

	void DebugDrawAdId ()
	{

		
	}

	/// <summary>
	/// Called by Runner both when it touches an enemy and when it is pushed past the left limit.
	/// </summary>
	public void changePhaseToGameOver ()
	{

		showAd ();	


		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSE ("death");

		this.phase = Phase.GameOver;

		// Must be captured before the record check below overwrites maxScore.
		previousMaxScore = maxScore;

		// maxscoreを更新したら、scoreを登録
		if (maxScore < score) {
			maxScore = score;
			// The PlayerPrefs write comes first because reportScoreToBoard sends the value read
			// back from "MaxScore".
			PlayerPrefs.SetInt ("MaxScore", maxScore);
			RankingManager.instance.reportScoreToBoard ();

		}

		// The panel is created under the UIRoot with the score at "0" and the old best, and
		// updateGameOver then counts both up.
		gameOverPanelObject = NGUITools.AddChild (FindObjectOfType<UIRoot> ().gameObject, gameoverPanelPrefab);

		gameOverPanelObject.transform.FindChild ("ScoreLabel").GetComponent<UILabel> ().text = "0";

		gameOverPanelObject.transform.FindChild ("MaxScoreLabel").GetComponent<UILabel> ().text =
		previousMaxScore.ToString ();
		

	
		// Enlarges the panel three times and raises it by 0.1 world units.
		gameOverPanelObject.transform.localScale *= 3f;

		Vector3 wk = gameOverPanelObject.transform.position;
		wk.y += 0.1f;

		gameOverPanelObject.transform.position = wk;

		// リスタートボタンに情報を渡す 
		gameOverPanelObject.transform.FindChild ("RestartButton").GetComponent<StartButton> ().gameSceneManager = this;

	}

	public float getElapsedTime ()
	{
		return(totalElapsedTime);
	}

	public int getRunDistance ()
	{
		return(this.runDistance);
	}

	public bool isPlaying ()
	{

		return this.phase == Phase.Playing;
	}

	void OnGUI ()
	{

		if (this.phase == Phase.GameOver && Application.isEditor) {
			return;
		}



	}

}
