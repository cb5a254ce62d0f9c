/*
 * A persistent singleton for audio. Start adds a looping source for bgmLoop and plays it. playSE
 * maps "jump_action", "coin_get" and "death" to clips played one-shot; other names play nothing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip
		bgmIntro;
	
	public AudioClip
		bgmLoop;

	public AudioClip
		seJumpAction;	

	public AudioClip
		seDeath;
	
	public AudioClip
		seCoinGet;

	public AudioSource audioSourceBGMIntro;
	public AudioSource audioSourceBGMLoop;
	public AudioSource audioSourceSEJumpAction;
	public AudioSource audioSourceSEDeath;
	public AudioSource audioSourceSECoinGet;	

	static SoundManager mInstance = null;
	
	
	public void Awake ()
	{
		// 多重起動対策
		if (mInstance == null) {
			mInstance = this;	
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
	
	public static SoundManager instance
	{
		get{ 
			return(mInstance);
		}
	}


	public void InitializeAudioSource ()
	{
		// Adds a new AudioSource on every call.
		audioSourceBGMLoop = gameObject.AddComponent<AudioSource> ();
		audioSourceBGMLoop.clip = bgmLoop;
		audioSourceBGMLoop.loop = true;

	}
	void Start ()
	{
		InitializeAudioSource ();

		audioSourceBGMLoop.Play ();

	}

	public void playSE (string seName)
	{

		if (seName == "jump_action") {
			this.audio.PlayOneShot (this.seJumpAction);
			
		} else if (seName == "coin_get") {
			this.audio.PlayOneShot (this.seCoinGet);

		} else if (seName == "death") {
		
			this.audio.PlayOneShot (this.seDeath);
			
		}

	

	
	}

}
