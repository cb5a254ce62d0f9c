/*
 * The player. While playing, a mouse press jumps up to MAX_JUMP_NUM times before landing, the
 * horizontal axis moves it, and it drifts back toward its start x on the floor. Reaching x -9 or
 * touching an Enemy ends the game through GameSceneManager. Falling onto an AttackPoint trigger
 * bounces the player and kills that enemy.
 */
using UnityEngine;

public class Runner : MonoBehaviour
{

	public bool isOnFloor;
	public int jumpNum;
	static int MAX_JUMP_NUM = 2;
	static float GAME_OVER_POSITION_X = -9f;
	float initialPositionX;

	bool isJumped;

	void Start ()
	{
		
		this.isOnFloor = false;
		this.initialPositionX = transform.position.x;
	}

	void Update ()
	{

		if (!GameObject.Find ("GameSceneManager").GetComponent<GameSceneManager> ().isPlaying ())
			return;
		updatePlaying ();
	}

	/// <summary>
	/// Any touch returns true on every platform first, so the platform branch matters only for
	/// mouse presses off mobile.
	/// </summary>
	bool isTouched ()
	{
	
		// タップ判定 
		if (Input.touchCount > 0) {
			return true;	
		}
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Input.touchCount > 0) {
				return(true);
			}
		} else {
			if (Input.GetMouseButtonDown (0)) {	// マウス押し下げ判定
				return(true);
			}
		}
		
		return false;
	}

	void updatePlaying ()
	{
		
		// Cleared every frame so a jump only blocks the floor reset during the frame it happens.
		this.isJumped = false; // 初期化 

		// タップ判定
		if (Input.GetMouseButtonDown (0)) {
			// After landing jumpNum is 0; two presses take it to 2, and a third is refused until
			// setPlayerOnFloor resets it.
			if (this.isOnFloor || this.jumpNum < MAX_JUMP_NUM) {
				this.isJumped = true;
				this.jumpNum++;
				this.isOnFloor = false;
				GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSE ("jump_action");
				// Vertical velocity is zeroed first so every jump gets the same 580 push, whatever
				// the fall speed.
				this.rigidbody2D.velocity = new Vector2 (this.rigidbody2D.velocity.x, 0);
				this.rigidbody2D.AddForce (Vector2.up * 580);
			}
		}

		float x = Input.GetAxis ("Horizontal");

		transform.Translate (Vector3.right * x * 5 * Time.deltaTime);

		// ゲームオーバー判定
		if (transform.position.x <= GAME_OVER_POSITION_X) {
			Destroy (this.gameObject);
			GameObject.Find ("GameSceneManager").GetComponent<GameSceneManager> ().changePhaseToGameOver ();
		}

		// Moves 0.01 right per frame while standing behind the start x.
		if (transform.position.x <= initialPositionX && this.isOnFloor) {
			transform.position = new Vector3 (transform.position.x + 0.01f, transform.position.y, 0);
		}
	}

	void OnCollisionEnter2D (Collision2D collision2d)
	{
		// Enter forwards to Stay so the first contact is handled like continued contact.
		OnCollisionStay2D (collision2d);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		OnTriggerStay2D (other);
	}

	// 床と衝突したとき
	void OnCollisionStay2D (Collision2D collision2d)
	{
		if (collision2d.gameObject.tag == "Floor") {
			//床に接地している and ジャンプしていない 
			if (!this.isOnFloor && !this.isJumped) {
				this.setPlayerOnFloor ();
			}
		} else if (collision2d.gameObject.tag == "Enemy") {
			this.Die ();
			GameObject.Find ("GameSceneManager").GetComponent<GameSceneManager> ().changePhaseToGameOver ();
		}
	}

	void OnTriggerStay2D (Collider2D other)
	{

	
		if (other.gameObject.tag == "AttackPoint") {


			// 落下している状態（速度が負になっている状態）で接触, Velocity基準だと誤差がでる場合がある 
			if (rigidbody2D.velocity.y < 0) {
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, 0);
				rigidbody2D.AddForce (Vector2.up * 580);
				// The Enemy component sits on the AttackPoint's parent.
				other.gameObject.transform.parent.GetComponent<Enemy> ().Die ();
			}

		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		
		// Leaving any trigger clears isOnFloor.
		this.isOnFloor = false;

	}

	void setPlayerOnFloor ()
	{

		this.isOnFloor = true;
		this.jumpNum = 0; // ジャンプ回数リセット 

	}

	//プレイヤーが死ぬ処理
	void Die ()
	{

		// プレイヤーが死ぬ際のエフェクト 
		Instantiate (GameSceneManager.instance.hitEffectPrefab, transform.position, Quaternion.identity);


		Destroy (this.gameObject);

	}
}
