// The start: plays the engine's part that Unity's scenes and player play. It builds each scene's
// objects in code, with blank placeholders for art and sound, and runs frames from typed commands.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class Program
{
	/// <summary>
	/// Creates a named, tagged object at the root or under a parent. Setting the parent keeps the
	/// world position, so a child made here sits at the world origin whatever its parent's
	/// position. Root objects that are neither kept nor prefabs are destroyed by the next level
	/// load.
	/// </summary>
	static GameObject make (string name, GameObject parent, string tag = "Untagged")
	{
		GameObject wkObject = new GameObject (name);
		wkObject.tag = tag;
		if (parent != null) {
			wkObject.transform.parent = parent.transform;
		}
		return wkObject;
	}

	/// <summary>
	/// The AttackPoint child gets its own tag so that "send ... AttackPoint" can reach it through
	/// FindWithTag.
	/// </summary>
	static GameObject enemy (GameObject parent)
	{
		GameObject wkEnemy = make ("Enemy", parent, "Enemy");
		wkEnemy.AddComponent<Enemy> ();
		make ("AttackPoint", wkEnemy, "AttackPoint");
		return wkEnemy;
	}

	/// <summary>
	/// Each pattern holds one Floor-tagged carpet, plus an enemy when withEnemy is set; the tests
	/// look for these names with "(Clone)" appended after Instantiate.
	/// </summary>
	static GameObject pattern (GameObject prefabs, string name, bool withEnemy)
	{
		GameObject wkPattern = make (name, prefabs);
		make ("Carpet", wkPattern, "Floor");
		if (withEnemy) {
			enemy (wkPattern);
		}
		return wkPattern;
	}

	static void titleScene ()
	{
		GameObject wkSound = make ("SoundManager", null);
		wkSound.AddComponent<AudioSource> ();
		SoundManager wkSoundManager = wkSound.AddComponent<SoundManager> ();
		// Each clip is a bare object with only a name, which is what the stub AudioSource prints.
		wkSoundManager.bgmLoop = new AudioClip { name = "bgm_loop" };
		wkSoundManager.seJumpAction = new AudioClip { name = "jump_action" };
		wkSoundManager.seDeath = new AudioClip { name = "death" };
		wkSoundManager.seCoinGet = new AudioClip { name = "coin_get" };
		make ("RankingManager", null).AddComponent<RankingManager> ();
		GameObject wkRoot = make ("UI Root", null);
		wkRoot.AddComponent<UIRoot> ();
		GameObject wkPanel = make ("TitlePanel", wkRoot);
		// The panel is deactivated before its buttons are added, so AddComponent skips their Awake
		// because they are not live. Find cannot see them, and Frame runs their Start only once
		// the panel becomes active.
		wkPanel.SetActive (false);
		make ("StartButton", wkPanel).AddComponent<StartButton> ();
		make ("ShowRankingButton", wkPanel).AddComponent<ShowRankingButton> ();
		make ("TitleSceneManager", null).AddComponent<TitleSceneManager> ().titlePanel = wkPanel;
		// The UIPanel is added to the inactive panel, so it gets no Awake.
		make ("Opening", null).AddComponent<Opening> ().titlePanel = wkPanel.AddComponent<UIPanel> ();
	}

	static void gameScene ()
	{
		// Marked as a prefab, this container and all its children are never live: their scripts
		// get no Awake or updates, Find ignores them, and level loads leave them alone. Copies
		// made with Instantiate clear the flag.
		GameObject wkPrefabs = new GameObject ("Prefabs");
		wkPrefabs.prefab = true;
		GameObject wkRoot = make ("UI Root", null);
		wkRoot.AddComponent<UIRoot> ();
		GameSceneManager wkManager = make ("GameSceneManager", null).AddComponent<GameSceneManager> ();
		wkManager.coinLabel = make ("CoinLabel", wkRoot).AddComponent<UILabel> ();
		wkManager.scoreLabel = make ("ScoreLabel", wkRoot).AddComponent<UILabel> ();
		wkManager.playerPrefab = make ("Player", wkPrefabs);
		wkManager.playerPrefab.AddComponent<Rigidbody2D> ();
		wkManager.playerPrefab.AddComponent<Runner> ();
		wkManager.hitEffectPrefab = make ("HitEffect", wkPrefabs);
		wkManager.gameoverPrefab = make ("GameOver", wkPrefabs);
		wkManager.gameoverPanelPrefab = make ("GameOverPanel", wkPrefabs);
		make ("ScoreLabel", wkManager.gameoverPanelPrefab).AddComponent<UILabel> ();
		make ("MaxScoreLabel", wkManager.gameoverPanelPrefab).AddComponent<UILabel> ();
		make ("RestartButton", wkManager.gameoverPanelPrefab).AddComponent<StartButton> ();

		// The Land prefab holds every piece it clones; a memberwise copy of it shares these same
		// references.
		Land wkLand = make ("Land", wkPrefabs).AddComponent<Land> ();
		wkLand.carpetPrefab = make ("Carpet", wkPrefabs, "Floor");
		wkLand.carpetLongPrefab = make ("CarpetLong", wkPrefabs, "Floor");
		wkLand.coinPrefab = make ("Coin", wkPrefabs);
		wkLand.coinGroup1Prefab = make ("CoinGroup1", wkPrefabs);
		wkLand.enemyPrefab = enemy (wkPrefabs);
		wkLand.deadZonePrefab = make ("DeadZone", wkPrefabs);
		wkLand.pattern999Prefab = pattern (wkPrefabs, "Pattern999", false);
		wkLand.patternPrefabList = new List<GameObject> { pattern (wkPrefabs, "Pattern1", false), pattern (wkPrefabs, "Pattern2", true), pattern (wkPrefabs, "Pattern3", true) };
		// Land scrolls the background too, and picks one of its pictures at random.
		Land wkBG = make ("BG", wkPrefabs).AddComponent<Land> ();
		wkBG.patternPrefabList = new List<GameObject> { make ("Picture1", wkPrefabs), make ("Picture2", wkPrefabs), make ("Picture3", wkPrefabs) };

		LandManager wkLandManager = make ("LandManager", null).AddComponent<LandManager> ();
		wkLandManager.landPrefab = wkLand.gameObject;
		wkLandManager.bgPrefab = wkBG.gameObject;
		wkManager.landManager = wkLandManager;
	}

	/// <summary>
	/// Prints the live tree depth-first, two spaces per level, with each object's world position
	/// and any label text in quotes. An object that is not live hides its whole subtree.
	/// </summary>
	static void show (Transform transform, string indent)
	{
		if (!transform.gameObject.live) {
			return;
		}
		UILabel wkLabel = transform.GetComponent<UILabel> ();
		// "wkLabel ?" uses Object's implicit bool, which is false for null or destroyed
		// components.
		Console.WriteLine (indent + transform.gameObject.name + " " + transform.position + (wkLabel ? " \"" + wkLabel.text + "\"" : ""));
		foreach (Transform t in transform) {
			show (t, indent + "  ");
		}
	}

	public static void exec (string line)
	{
		// Words are split on single spaces, so two spaces in a row give an empty word. A missing
		// word or a bad number throws, and the catch below reports it.
		string[] wkWords = line.Trim ().Split (' ');
		try {
			switch (wkWords [0]) {
			case "wait":
				// Turns seconds into frames at Time.deltaTime: "wait 2.1" gives 126 frames, "wait
				// 0.02" gives round(1.2) = 1, and "wait 0.05" gives 3.
				for (int i = (int)Math.Round (float.Parse (wkWords [1]) / Time.deltaTime); i > 0; i--) {
					Application.Frame ();
				}
				break;
			case "tap":
				// Frame copies this flag into mouseDown for a single frame and then clears it, so
				// a tap registers only on the next frame that runs.
				Input.tapped = true;
				break;
			case "axis":
				Input.horizontal = float.Parse (wkWords [1]);
				break;
			case "send":
				GameObject wkTarget = GameObject.Find (wkWords [1]) ?? throw new ArgumentException ("no object " + wkWords [1]);
				object wkValue = null;
				if (wkWords.Length > 3) {
					GameObject wkOther = GameObject.FindWithTag (wkWords [3]) ?? throw new ArgumentException ("no object tagged " + wkWords [3]);
					// Method names containing "Collision" get a Collision2D. Any other method gets
					// the tagged object's Collider2D, which is added first if missing.
					wkValue = wkWords [2].Contains ("Collision") ? new Collision2D { gameObject = wkOther } : wkOther.GetComponent<Collider2D> () ?? wkOther.AddComponent<Collider2D> ();
				}
				wkTarget.SendMessage (wkWords [2], wkValue);
				break;
			case "gui":
				// Everything after "gui " is the button text, spaces included, as in "gui Hide Ad
				// 200".
				GUI.clicked = line.Trim ().Substring (4);
				break;
			case "load":
				if (!Application.scenes.ContainsKey (wkWords [1])) {
					throw new ArgumentException ("no scene " + wkWords [1]);
				}
				// LoadLevel only records the name, and Frame builds the scene at the end of the
				// frame. The new scene's Start therefore runs on the frame after this one.
				Application.LoadLevel (wkWords [1]);
				Application.Frame ();
				break;
			case "show":
				// Prefabs are roots too, but show skips them because they are not live.
				GameObject.all.FindAll (g => (object)g.transform.parent == null).ForEach (g => show (g.transform, ""));
				break;
			case "":
				break;
			default:
				throw new ArgumentException ("unknown command " + wkWords [0]);
			}
		} catch (Exception e) {
			// GetBaseException unwraps the TargetInvocationException from reflective script calls,
			// so the script's own message is printed.
			Console.WriteLine ("cannot run \"" + line + "\": " + e.GetBaseException ().Message);
		}
	}

	public static void start ()
	{
		Application.scenes ["TitleScene"] = titleScene;
		Application.scenes ["GameScene"] = gameScene;
		Application.scenes ["SampleScene"] = () => make ("Sample", null).AddComponent<Sample> ();
		// No objects exist yet, so this frame does nothing but build the title scene.
		exec ("load TitleScene");
	}

	public static void Main ()
	{
		start ();
		string wkLine;
		// Reads commands until end of input.
		while ((wkLine = Console.ReadLine ()) != null) {
			exec (wkLine);
		}
	}
}
