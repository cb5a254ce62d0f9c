// Stand-in for Unity's value types, sound, 2D physics and social API: sound prints what plays,
// the physics step moves bodies under gravity and the host hands in the contacts.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public struct Vector2
	{
		public static Vector2 up = new Vector2 (0, 1);
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator * (Vector2 a, float d)
		{
			return new Vector2 (a.x * d, a.y * d);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public static Vector3 right = new Vector3 (1, 0, 0);
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// All zeros here, whereas Unity's identity is (0, 0, 0, 1); the stub Instantiate ignores
		/// the rotation anyway.
		/// </summary>
		public static Quaternion identity = new Quaternion ();
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play ()
		{
			Console.WriteLine ("Sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("Sound: " + clip.name);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		// A force acts for one physics step of 0.02 s on a mass of 1.
		public void AddForce (Vector2 force)
		{
			velocity = velocity + force * 0.02f;
		}

		/// <summary>
		/// Unity steps by Time.fixedDeltaTime, uses Physics2D.gravity times gravityScale and
		/// detects contacts. This step uses the frame's deltaTime, a fixed 9.81 and no collision
		/// checks.
		/// </summary>
		void FixedUpdate ()
		{
			velocity.y -= 9.81f * Time.deltaTime;
			transform.position = transform.position + (Vector3)(velocity * Time.deltaTime);
		}
	}

	public class Collider2D : Component
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public static class Social
	{
		// Until Play Games is activated: a local platform that cannot sign in.
		public static ISocialPlatform Active = new LocalPlatform ();

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}

		public static void ShowLeaderboardUI ()
		{
			Active.ShowLeaderboardUI ();
		}

		class LocalPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser {
				get { return this; }
			}

			public bool authenticated {
				get { return false; }
			}

			public void Authenticate (Action<bool> callback)
			{
				callback (false);
			}

			public void ReportScore (long score, string board, Action<bool> callback)
			{
				callback (false);
			}

			public void ShowLeaderboardUI ()
			{
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);

		void ShowLeaderboardUI ();
	}
}
