/*
 * Chains ground segments and backgrounds so the scroll has no gaps. Once the current piece moves
 * left of x 0, the next piece is spawned one BG_WIDTH_X to its right. Once the current piece
 * passes -22, it is destroyed and the next one takes its place. calcSpeed turns GameSceneManager's
 * run distance into the speed that each Land applies.
 */
using UnityEngine;

public class LandManager : MonoBehaviour
{

	public float BG_WIDTH_X = 22.72f;
	public GameObject landPrefab;
	public GameObject currentLand;
	public GameObject nextLand;

	public GameObject bgPrefab;
	public GameObject currentBG;
	public GameObject nextBG;
	public float elapsedTime;

	public float
		baseSpeed;

	void Start ()
	{
		GameObject wkLand = Instantiate (landPrefab) as GameObject;

		wkLand.transform.parent = this.transform;
		wkLand.GetComponent<Land> ().patternID = 999;

		currentLand = wkLand;
	
		// 背景スクロール
		GameObject wkBG = Instantiate (bgPrefab) as GameObject;
		wkBG.transform.parent = this.transform;
		currentBG = wkBG;
		// Overrides any inspector value of baseSpeed.
		baseSpeed = 0.2f;
	}

	void Update ()
	{ // スクロール処理
		float wkSpeed = calcSpeed ();


		elapsedTime += Time.deltaTime;

		// The nextLand check allows only one spawn per cycle until the current segment is retired.
		if (currentLand.transform.position.x < 0 && !nextLand) {

			// For example, current x -0.1 and speed 0.2 put the new segment at 22.72 - 0.1 - 0.2 =
			// 22.42.
			Vector3 wkPosition = new Vector3 (currentLand.transform.position.x + BG_WIDTH_X - wkSpeed, currentLand.transform.position.y, currentLand.transform.position.z);

			int wkPatternId = this.getNextPatternId ();

			GameObject wkNewLand = Instantiate (landPrefab, wkPosition, Quaternion.identity) as GameObject;

			wkNewLand.transform.parent = this.transform;
			wkNewLand.GetComponent<Land> ().patternID = wkPatternId;
			nextLand = wkNewLand;
		}	
		// 左へ画面外へ出たら削除 
		if (currentLand.transform.position.x < -22f) {
			Destroy (currentLand);
			currentLand = nextLand;
			nextLand = null;
		}	
//背景のスクロール 
		if (currentBG.transform.position.x < 0 && !nextBG) {
			Vector3 wkPosition = new Vector3 (currentBG.transform.position.x + BG_WIDTH_X , currentBG.transform.position.y, currentBG.transform.position.z);
			
			GameObject wkNewBG = Instantiate (bgPrefab, wkPosition, Quaternion.identity) as GameObject;
			
			wkNewBG.transform.parent = this.transform;
			nextBG = wkNewBG;
		}
		
		if (currentBG.transform.position.x < -22f) {
			Destroy (currentBG);
			currentBG = nextBG;
			nextBG = null;
		}	

	}

	public float calcSpeed ()
	{
		int
			runDistance = GameObject.Find ("GameSceneManager").GetComponent<GameSceneManager> ().getRunDistance ();
		
		// Integer division makes the speed rise in steps of 10% every 50 distance. For example,
		// distance 120 gives 2, then 0.2, then 0.2 × 1.2 = 0.24.
		float wkSpeed = (runDistance / 50) * 0.1f;
	
	
	
		return baseSpeed * (1 + wkSpeed);
	}

	public int getNextPatternId ()
	{
		// The int overload excludes 4, so the result is 1, 2 or 3.
		return Random.Range (1, 4);

	}


}
