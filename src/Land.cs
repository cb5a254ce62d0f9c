/*
 * A ground segment that scrolls left while the game is playing, carrying everything parented to
 * it. On Start it instantiates one pattern prefab as a child. Id 999 gets a fixed prefab; other
 * ids get a random entry from patternPrefabList. createNextLand builds carpets, coins, coin groups
 * and enemies from hard-coded offset tables per pattern id, counting what it spawns.
 */
using UnityEngine;
using System.Collections.Generic;

public class Land : MonoBehaviour
{

	public GameObject carpetPrefab;
	public GameObject carpetLongPrefab;
	public GameObject coinPrefab;
	public GameObject enemyPrefab;
	public GameObject deadZonePrefab;
	public GameObject 
		coinGroup1Prefab;

	/// <summary>
	/// Overwritten every playing frame from LandManager.calcSpeed; the 0.05 set in Start only holds
	/// until then.
	/// </summary>
	public float speed;
	public GameObject
		pattern999Prefab;
	public List<GameObject> patternPrefabList;

	/// <summary>
	/// LandManager assigns this right after Instantiate, which is before Start runs, so Start sees
	/// the chosen id.
	/// </summary>
	public int
		patternID;

	/// <summary>
	/// carpetNum, coinNum and enemyNum count the objects spawned by createObjectsInLand.
	/// </summary>
	int carpetNum;

	int coinNum;

	int enemyNum;

	void Start ()
	{

		createNextLandByPatternId (this.patternID);
		speed = 0.05f;

	}

	void Update ()
	{

		// Looks the manager up by name each frame; outside Playing the segment stands still, so
		// the ground freezes at game over.
		if (!GameObject.Find ("GameSceneManager").GetComponent<GameSceneManager> ().isPlaying ())
			return;

		speed = GameObject.Find ("LandManager").GetComponent<LandManager> ().calcSpeed ();

		// Moves by speed world units per frame, not per second; GameSceneManager targets 60 fps.
		this.transform.position = new Vector2 (this.transform.position.x - speed, this.transform.position.y);

	}

	/// <summary>
	/// Fills this segment from the offset tables and returns itself.
	/// </summary>
	public Land createNextLand (int patternId)
	{
		createObjectsInLand (patternId);
		return this;
	}

	public void createNextLandByPatternId (int patternId)
	{

		GameObject wkGameObject;
		switch (patternId) {
		case 999:
			wkGameObject = Instantiate (
				pattern999Prefab,
				this.transform.position,
				Quaternion.identity)
				as GameObject;
			break;
		default:
			// Random.Range with ints excludes the maximum and starts at 1, so index 0 of the list
			// is never picked.
			int wkIdx = Random.Range (1, this.patternPrefabList.Count);
			wkGameObject = Instantiate (
				patternPrefabList [wkIdx],
				this.transform.position,
				Quaternion.identity)
				as GameObject;
			break;
		}

		// Parenting makes the pattern scroll with this segment.
		wkGameObject.transform.parent = this.transform;

	}

	/// <summary>
	/// Each offset is added to the segment's position, with z forced to 0, so objects stay fixed
	/// relative to the land as it moves.
	/// </summary>
	void createObjectsInLand (int patternId)
	{

		List<Vector3>
			carpetOfstList = new List<Vector3> ();

		List<Vector3>
			carpetLongOfstList = new List<Vector3> ();

		List<Vector3>
			enemyOfstList = new List<Vector3> ();
	
		List<Vector3>
			coinOfstList = new List<Vector3> ();

		List<Vector3>
			coinGroup1OfstList = new List<Vector3> ();

		// Patterns 3 and 4 use identical tables. Any id other than 1–4 or 999 logs an error and
		// spawns nothing, because every list stays empty.
		switch (patternId) {
		case 1:
			// 必ず登録した地面よりも低くする（はみ出さないように **Y
			carpetOfstList.Add (
				new Vector3 (-7.8f, -1.8f, 0));
			carpetOfstList.Add (
				new Vector3 (0.8f, -1.8f, 0));
			carpetOfstList.Add (
				new Vector3 (7.8f, 0.15f, 0));

			coinOfstList.Add (
				new Vector3 (1f, 1f, 0));
			coinOfstList.Add (
				new Vector3 (2f, 1f, 0));

			enemyOfstList.Add (
				new Vector3 (2f, 0f, 0));

			break;

		case 2:
			// 必ず登録した地面よりも低くする（はみ出さないように **Y
			carpetOfstList.Add (
				new Vector3 (-8f, -1.5f, 0));

			carpetOfstList.Add (
				new Vector3 (6f, -2.5f, 0));

			coinGroup1OfstList.Add (
				new Vector3 (-2.8f, -0f, 0));

			coinGroup1OfstList.Add (
				new Vector3 (0.8f, -0f, 0));

			coinGroup1OfstList.Add (
				new Vector3 (-2.8f, 1.2f, 0));
			
			coinGroup1OfstList.Add (
				new Vector3 (0.8f, 1.2f, 0));

			coinGroup1OfstList.Add (
				new Vector3 (-2.8f, 2.4f, 0));
			
			coinGroup1OfstList.Add (
				new Vector3 (0.8f, 2.4f, 0));

			break;

		case 3:
			// 必ず登録した地面よりも低くする（はみ出さないように **Y
			carpetOfstList.Add (
				new Vector3 (7.5f, -3f, 0));
			carpetOfstList.Add (
				new Vector3 (-7.5f, -3f, 0));

			carpetLongOfstList.Add (
				new Vector3 (-0f, -3f, 0));


			break;

		case 4:
			// 必ず登録した地面よりも低くする（はみ出さないように **Y
			carpetOfstList.Add (
				new Vector3 (7.5f, -3f, 0));
			carpetOfstList.Add (
				new Vector3 (-7.5f, -3f, 0));

			carpetLongOfstList.Add (
				new Vector3 (-0f, -3f, 0));


			break;

		case 999:
			// 必ず登録した地面よりも低くする（はみ出さないように **Y
			carpetOfstList.Add (
				new Vector3 (-8f, -1.8f, 0));
			carpetOfstList.Add (
				new Vector3 (-1f, -1.8f, 0));
			carpetOfstList.Add (
				new Vector3 (6f, -1.8f, 0));

			break;

		default:
			Debug.LogError ("invalid error : " + patternId);
				
			break;

		}

	


		// キャリアソックス生成
		foreach (Vector3 wkOfst in carpetOfstList) {
			// For example, a segment at x 10 with offset (-7.8, -1.8) puts the carpet at x 2.2,
			// 1.8 below the segment.
			GameObject wkGameObject = Instantiate (
				carpetPrefab,
				new Vector3 (this.transform.position.x + wkOfst.x, this.transform.position.y + wkOfst.y, 0),
				Quaternion.identity)
				as GameObject;
			// 親オブジェクトを設定 
			wkGameObject.transform.parent = this.transform;
			carpetNum++;
		}

		// キャリアソックス生成
		foreach (Vector3 wkOfst in carpetLongOfstList) {
			GameObject wkGameObject = Instantiate (
				carpetLongPrefab,
				new Vector3 (this.transform.position.x + wkOfst.x, this.transform.position.y + wkOfst.y, 0),
				Quaternion.identity)
				as GameObject;
			// 親オブジェクトを設定 
			wkGameObject.transform.parent = this.transform;
			carpetNum++;
		}

		// コイン生成
		foreach (Vector3 wkOfst in coinOfstList) {
			GameObject wkGameObject = Instantiate (
				coinPrefab,
				new Vector3 (this.transform.position.x + wkOfst.x, this.transform.position.y + wkOfst.y, 0),
				Quaternion.identity)
				as GameObject;
			// 親オブジェクトを設定 
			wkGameObject.transform.parent = this.transform;
			coinNum++;
		}

		// コイングループ１生成
		foreach (Vector3 wkOfst in coinGroup1OfstList) {
			// Each group instance adds one to coinNum, whatever it contains.
			GameObject wkGameObject = Instantiate (
				coinGroup1Prefab,
				new Vector3 (this.transform.position.x + wkOfst.x, this.transform.position.y + wkOfst.y, 0),
				Quaternion.identity)
				as GameObject;
			// 親オブジェクトを設定 
			wkGameObject.transform.parent = this.transform;
			coinNum++;
		}

		
		// エネミー生成 
		foreach (Vector3 wkOfst in enemyOfstList) {
			GameObject wkGameObject = Instantiate (
				enemyPrefab,
				new Vector3 (this.transform.position.x + wkOfst.x, this.transform.position.y + wkOfst.y, 0),
				Quaternion.identity)
				as GameObject;
			// 親オブジェクトを設定 
			wkGameObject.transform.parent = this.transform;
			enemyNum++;
		}
	}
}
