// One test for each thing the game does, then the rules those rest on. Each test starts the
// program as its start command does and drives it with the typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
	/// <summary>
	/// Initial values of the assembly's writable static fields, taken once by the first test's
	/// constructor before any test changes them.
	/// </summary>
	static Dictionary<FieldInfo, object> mInitial;
	StringWriter mOut = new StringWriter ();

	public GameTests ()
	{
		// The stand-ins and the scripts keep static state: each test starts from the first values,
		// with their mutable objects made anew.
		if (mInitial == null) {
			// Const and readonly fields are skipped, and so are open generic types, whose static
			// fields cannot be read.
			mInitial = typeof (Program).Assembly.GetTypes ().Where (t => !t.ContainsGenericParameters)
				.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));
		}
		foreach (KeyValuePair<FieldInfo, object> f in mInitial) {
			Type wkType = f.Value == null ? null : f.Value.GetType ();
			// A reference type with a parameterless constructor gets a fresh instance, so
			// GameObject.all becomes a new empty list and PlayGamesPlatform.Instance a new
			// platform. Value types, nulls and strings, which have no such constructor, get their
			// first value back.
			bool wkFresh = wkType != null && !wkType.IsValueType && wkType.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
			f.Key.SetValue (null, wkFresh ? Activator.CreateInstance (wkType, true) : f.Value);
		}
		// Output is captured before start so that printed() also sees lines from loading the
		// title.
		Console.SetOut (mOut);
		Program.start ();
	}

	static void run (params string[] lines)
	{
		foreach (string wkLine in lines) {
			Program.exec (wkLine);
		}
	}

	/// <summary>
	/// Counts matching lines, not occurrences, so two matches on one line count once.
	/// </summary>
	int printed (string text)
	{
		return mOut.ToString ().Split (Environment.NewLine).Count (l => l.Contains (text));
	}

	/// <summary>
	/// The parent is looked up among live objects by name, and only its direct children are
	/// searched.
	/// </summary>
	static string label (string parent, string name)
	{
		return GameObject.Find (parent).transform.FindChild (name).GetComponent<UILabel> ().text;
	}

	/// <summary>
	/// 126 frames, just past the two-second Ready phase; the next test shows that 1.95 seconds is
	/// too short.
	/// </summary>
	static void play ()
	{
		run ("load GameScene", "wait 2.1");
	}

	[Fact]
	public void openingEndShowsTitleWithButtonsHidden ()
	{
		run ("send Opening OnAnimationEnded");
		Assert.Null (GameObject.Find ("Opening"));
		Assert.NotNull (GameObject.Find ("TitlePanel"));
		Assert.Null (GameObject.Find ("StartButton"));
		Assert.Null (GameObject.Find ("ShowRankingButton"));
	}

	[Fact]
	public void titleClickSignsInOnceAndShowsButtons ()
	{
		// InitRankingManager is sent twice: the sign-in is printed once, and the second call
		// prints the ignore message.
		run ("send Opening OnAnimationEnded", "send TitleSceneManager InitRankingManager", "send TitleSceneManager InitRankingManager");
		Assert.True (RankingManager.instance.Authenticated);
		Assert.Equal (1, printed ("Play Games: signed in"));
		Assert.Equal (1, printed ("Ignoring repeated call to Authenticate()"));
		Assert.NotNull (GameObject.Find ("StartButton"));
		Assert.NotNull (GameObject.Find ("ShowRankingButton"));
	}

	[Fact]
	public void rankingSignsInWhenSignedOutElseShowsBoard ()
	{
		// Called before any frame has run: with no one signed in, it signs in and shows no board.
		RankingManager.instance.ShowLeaderBoard ();
		Assert.True (RankingManager.instance.Authenticated);
		Assert.Equal (0, printed ("leaderboard"));
		run ("send Opening OnAnimationEnded", "send TitleSceneManager InitRankingManager", "send ShowRankingButton OnShowRankingButtonClicked");
		// Nothing has been reported yet, so the board's best is the stub's default of 0.
		Assert.Equal (1, printed ("Play Games leaderboard YOUR_LEADERBOARD_ID: best 0"));
	}

	[Fact]
	public void startLoadsGameSceneAndManagersStaySingle ()
	{
		SoundManager wkSound = SoundManager.instance;
		RankingManager wkRanking = RankingManager.instance;
		run ("send Opening OnAnimationEnded", "send TitleSceneManager InitRankingManager", "send StartButton OnStartButtonClicked", "wait 0.1");
		Assert.NotNull (GameObject.Find ("GameSceneManager"));
		Assert.Null (GameObject.Find ("TitleSceneManager"));
		GameSceneManager wkGame = GameSceneManager.instance;
		// This object is live, so AddComponent runs Awake at once; the singleton is expected to
		// destroy the duplicate, which turns the implicit bool false.
		GameObject wkSecond = new GameObject ("GameSceneManager");
		wkSecond.AddComponent<GameSceneManager> ();
		Assert.False (wkSecond);
		Assert.Same (wkGame, GameSceneManager.instance);
		// "show" prints one line per live object, as a name followed by " (" and a position. One
		// line each therefore means exactly one live SoundManager and one RankingManager.
		run ("load TitleScene", "wait 0.1", "show");
		Assert.True (wkSound && wkRanking);
		Assert.Same (wkSound, SoundManager.instance);
		Assert.Same (wkRanking, RankingManager.instance);
		Assert.Equal (1, printed ("SoundManager ("));
		Assert.Equal (1, printed ("RankingManager ("));
		// A single "bgm_loop" line means reloading the title does not start the music again.
		Assert.Equal (1, printed ("bgm_loop"));
	}

	[Fact]
	public void soundManagerLoopsBgmAndPlaysKnownEffectsOnce ()
	{
		// Six frames let Start begin the looping music. The three known effect names print one
		// line each, and "other" prints nothing.
		run ("wait 0.1");
		foreach (string wkName in new string[] { "jump_action", "coin_get", "death", "other" }) {
			SoundManager.instance.playSE (wkName);
		}
		Assert.Equal ("Sound: bgm_loop (loop)\nSound: jump_action\nSound: coin_get\nSound: death\n", mOut.ToString ());
	}

	[Fact]
	public void readyLastsTwoSecondsThenDistanceScores ()
	{
		// 1.95 seconds is 117 frames, still Ready; the extra 0.1 seconds brings the total to 123
		// frames, or 2.05 seconds.
		run ("load GameScene", "wait 1.95");
		Assert.Equal (GameSceneManager.Phase.Ready, GameSceneManager.instance.phase);
		Assert.Null (GameObject.Find ("Player(Clone)"));
		run ("wait 0.1");
		Assert.True (GameSceneManager.instance.isPlaying ());
		Assert.NotNull (GameObject.Find ("Player(Clone)"));
		run ("wait 3");
		Assert.Equal (10, GameSceneManager.instance.runDistance);
		Assert.Equal ("10", label ("UI Root", "ScoreLabel"));
	}

	[Fact]
	public void landsAndBackgroundsChainAndSpeedSteps ()
	{
		run ("load GameScene", "wait 0.1");
		LandManager wkLands = GameObject.Find ("LandManager").GetComponent<LandManager> ();
		GameObject wkFirst = wkLands.currentLand;
		GameObject wkFirstBG = wkLands.currentBG;
		// The first land starts with Pattern999; the next one holds an enemy pattern, either
		// Pattern2 or Pattern3.
		Assert.NotNull (wkFirst.transform.FindChild ("Pattern999(Clone)"));
		run ("wait 2");
		Assert.Equal (wkLands.BG_WIDTH_X, wkLands.nextLand.transform.position.x - wkFirst.transform.position.x, 3);
		Assert.InRange (wkLands.nextBG.transform.position.x - wkLands.currentBG.transform.position.x, 22.7f, 22.95f);
		Assert.True (wkLands.nextLand.transform.FindChild ("Pattern2(Clone)") || wkLands.nextLand.transform.FindChild ("Pattern3(Clone)"));
		run ("wait 2");
		Assert.False (wkFirst || wkFirstBG);
		Assert.True (wkLands.currentLand && wkLands.currentBG);
		// distance / 50 is integer division: 49 gives 0 and the base speed, 50 gives 1.1 times it,
		// and 120 gives 2, or 1.2 times it.
		foreach (int wkDistance in new int[] { 49, 50, 120 }) {
			GameSceneManager.instance.runDistance = wkDistance;
			Assert.Equal (wkLands.baseSpeed * (1 + wkDistance / 50 * 0.1f), wkLands.calcSpeed (), 5);
		}
	}

	[Fact]
	public void runnerJumpsTwiceUntilLandingMovesAndCreepsBack ()
	{
		play ();
		Runner wkRunner = GameObject.Find ("Player(Clone)").GetComponent<Runner> ();
		// Three taps in the air give only two jump sounds, so a third air jump is refused.
		run ("tap", "wait 0.1", "tap", "wait 0.1", "tap", "wait 0.1");
		Assert.Equal (2, printed ("Sound: jump_action"));
		// Touching the floor resets the count, so the next tap jumps again and jumpNum is back to
		// 1.
		run ("send Player(Clone) OnCollisionEnter2D Floor", "tap", "wait 0.1");
		Assert.Equal (3, printed ("Sound: jump_action"));
		Assert.Equal (1, wkRunner.jumpNum);
		run ("axis -1", "wait 0.5", "axis 0");
		Assert.Equal (-2.5f, wkRunner.transform.position.x, 3);
		// After landing, a second without input brings the runner back from -2.5 to -1.9.
		run ("send Player(Clone) OnCollisionEnter2D Floor", "wait 1");
		Assert.Equal (-1.9f, wkRunner.transform.position.x, 3);
	}

	[Fact]
	public void stompWhileFallingKillsEnemyAndTouchKillsRunner ()
	{
		play ();
		GameObject wkEnemy = GameObject.FindWithTag ("Enemy");
		// Six frames after the tap, the runner is still rising, so touching the AttackPoint leaves
		// the enemy alive. After falling for 1.5 seconds, the same trigger kills it and bounces
		// the runner up.
		run ("tap", "wait 0.1", "send Player(Clone) OnTriggerEnter2D AttackPoint");
		Assert.True (wkEnemy);
		run ("wait 1.5", "send Player(Clone) OnTriggerEnter2D AttackPoint");
		Assert.False (wkEnemy);
		Assert.Equal (11.6f, GameObject.Find ("Player(Clone)").GetComponent<Rigidbody2D> ().velocity.y, 3);
		// A collision with the Enemy-tagged object itself kills the runner, spawns the hit effect
		// and ends the game.
		run ("wait 2.5", "send Player(Clone) OnCollisionEnter2D Enemy");
		Assert.Null (GameObject.Find ("Player(Clone)"));
		Assert.NotNull (GameObject.Find ("HitEffect(Clone)"));
		Assert.Equal (GameSceneManager.Phase.GameOver, GameSceneManager.instance.phase);
	}

	[Fact]
	public void runnerFallingBehindEndsGame ()
	{
		play ();
		// Moving left at full axis, the runner is still in play at 1.7 seconds and out by 1.9
		// seconds.
		run ("axis -1", "wait 1.7");
		Assert.True (GameSceneManager.instance.isPlaying ());
		run ("wait 0.2");
		Assert.Null (GameObject.Find ("Player(Clone)"));
		Assert.Equal (GameSceneManager.Phase.GameOver, GameSceneManager.instance.phase);
	}

	[Fact]
	public void gameOverSavesReportsAndCountsUpNewBest ()
	{
		// The old best of 50 is stored before loading, so 130 is a new best.
		PlayerPrefs.SetInt ("MaxScore", 50);
		run ("send Opening OnAnimationEnded", "send TitleSceneManager InitRankingManager", "load GameScene", "wait 2.1");
		GameSceneManager.instance.runDistance = 130;
		// "wait 0.02" is one frame, then game over is forced through SendMessage.
		run ("wait 0.02", "send GameSceneManager changePhaseToGameOver");
		Assert.True (AdMobManager.instance.shown);
		Assert.Equal (1, printed ("Sound: death"));
		Assert.Equal (130, PlayerPrefs.GetInt ("MaxScore"));
		Assert.Equal (1, printed ("score 130 reported to YOUR_LEADERBOARD_ID"));
		// The best label first shows the old 50; after 0.3 seconds both labels count up to 51, and
		// one second later both reach 130.
		Assert.Equal ("50", label ("GameOverPanel(Clone)", "MaxScoreLabel"));
		run ("wait 0.3");
		Assert.Equal ("51", label ("GameOverPanel(Clone)", "ScoreLabel"));
		Assert.Equal ("51", label ("GameOverPanel(Clone)", "MaxScoreLabel"));
		run ("wait 1");
		Assert.Equal ("130", label ("GameOverPanel(Clone)", "ScoreLabel"));
		Assert.Equal ("130", label ("GameOverPanel(Clone)", "MaxScoreLabel"));
		Assert.Equal ("UI Root", GameObject.Find ("GameOverPanel(Clone)").transform.parent.gameObject.name);
	}

	[Fact]
	public void gameOverUnderTheBestKeepsIt ()
	{
		// A best of 200 is not beaten, so nothing is reported, while the panel still shows this
		// run's 130.
		PlayerPrefs.SetInt ("MaxScore", 200);
		play ();
		GameSceneManager.instance.runDistance = 130;
		run ("wait 0.02", "send GameSceneManager changePhaseToGameOver", "wait 1.5");
		Assert.Equal (200, PlayerPrefs.GetInt ("MaxScore"));
		Assert.Equal (0, printed ("ReportScore"));
		Assert.Equal ("130", label ("GameOverPanel(Clone)", "ScoreLabel"));
		Assert.Equal ("200", label ("GameOverPanel(Clone)", "MaxScoreLabel"));
	}

	[Fact]
	public void restartHidesAdAndReloadsReadyWithBest ()
	{
		play ();
		GameSceneManager wkOld = GameSceneManager.instance;
		// The ad hides as soon as restart is clicked. Three frames later, the reload has destroyed
		// the old manager and the new one starts Ready with the last score as its best.
		run ("wait 1", "send GameSceneManager changePhaseToGameOver", "send RestartButton OnRestartButtonClicked");
		Assert.False (AdMobManager.instance.shown);
		run ("wait 0.05");
		Assert.False (wkOld);
		Assert.Equal (GameSceneManager.Phase.Ready, GameSceneManager.instance.phase);
		Assert.Equal (wkOld.score, GameSceneManager.instance.maxScore);
		Assert.True (wkOld.score > 0);
	}

	[Fact]
	public void landBuildsPatternTableAndRejectsUnknownIds ()
	{
		run ("load GameScene");
		GameObject wkPrefab = GameObject.Find ("LandManager").GetComponent<LandManager> ().landPrefab;
		// Each id gets a fresh Land clone at (10, 1, 0). The test records its direct children,
		// stripped of "(Clone)", with their world positions; ids 3 and 4 give the same layout.
		string[] wkBuilt = new string[] { "1", "2", "3", "4", "999", "5" }.Select (id => {
			Land wkLand = (Object.Instantiate (wkPrefab, new Vector3 (10, 1, 0), Quaternion.identity) as GameObject).GetComponent<Land> ();
			Assert.Same (wkLand, wkLand.createNextLand (int.Parse (id)));
			// Transform's IEnumerable yields only direct children.
			return string.Join (" ", wkLand.transform.Cast<Transform> ().Select (t => t.gameObject.name.Replace ("(Clone)", "") + t.position));
		}).ToArray ();
		Assert.Equal (new string[] {
			"Carpet(2.20, -0.80, 0.00) Carpet(10.80, -0.80, 0.00) Carpet(17.80, 1.15, 0.00) Coin(11.00, 2.00, 0.00) Coin(12.00, 2.00, 0.00) Enemy(12.00, 1.00, 0.00)",
			"Carpet(2.00, -0.50, 0.00) Carpet(16.00, -1.50, 0.00) CoinGroup1(7.20, 1.00, 0.00) CoinGroup1(10.80, 1.00, 0.00) CoinGroup1(7.20, 2.20, 0.00) CoinGroup1(10.80, 2.20, 0.00) CoinGroup1(7.20, 3.40, 0.00) CoinGroup1(10.80, 3.40, 0.00)",
			"Carpet(17.50, -2.00, 0.00) Carpet(2.50, -2.00, 0.00) CarpetLong(10.00, -2.00, 0.00)",
			"Carpet(17.50, -2.00, 0.00) Carpet(2.50, -2.00, 0.00) CarpetLong(10.00, -2.00, 0.00)",
			"Carpet(2.00, -0.80, 0.00) Carpet(9.00, -0.80, 0.00) Carpet(16.00, -0.80, 0.00)",
			""
		}, wkBuilt);
		// Id 5 builds nothing and reports through Debug.LogError, which the stub prefixes with
		// "Error: ".
		Assert.Equal (1, printed ("Error: invalid error : 5"));
	}

	[Fact]
	public void adSampleButtonsHideShowAndRefresh ()
	{
		// Each button text is set for the one frame that follows and cleared after it.
		run ("load SampleScene", "gui Show Ad", "wait 0.02");
		Assert.True (AdMobManager.instance.shown);
		run ("gui Hide Ad 200", "wait 0.02");
		Assert.False (AdMobManager.instance.shown);
		run ("gui Refresh Ad", "wait 0.02");
		Assert.Equal (1, printed ("Ad: banner refreshed"));
	}
}
