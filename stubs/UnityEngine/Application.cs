// Stand-in for the Unity player: the frame loop, level loads, time, input, settings, logging and
// the immediate-mode GUI's buttons, as plain state that the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer,
		LinuxPlayer
	}

	public static class Application
	{
		public static int targetFrameRate = 0;
		public static bool isEditor = false;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// Filled by the host: builds the objects of each scene.
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static string mLevel = null;

		public static void LoadLevel (string name)
		{
			mLevel = name;
		}

		// One frame: Start where due, Update, the physics step, OnGUI, then the pending level load.
		internal static void Frame ()
		{
			Input.mouseDown = Input.tapped;
			Input.tapped = false;
			List<GameObject> wkLive = GameObject.all.FindAll (g => g.live);
			// Here FixedUpdate runs once per frame after Update. Unity runs it before Update at a
			// fixed rate, zero or more times per frame.
			foreach (string wkStep in new string[] { "Start", "Update", "FixedUpdate", "OnGUI" }) {
				foreach (GameObject g in wkLive) {
					foreach (Component c in g.components.ToArray ()) {
						MonoBehaviour wkScript = c as MonoBehaviour;
						if (wkStep == "Start") {
							if ((object)wkScript == null || wkScript.started) {
								continue;
							}
							wkScript.started = true;
						}
						if (g.live) {
							Object.call (c, wkStep);
						}
					}
				}
			}
			Input.mouseDown = false;
			GUI.clicked = null;
			if (mLevel != null) {
				GameObject.all.FindAll (g => !g.kept && !g.prefab && (object)g.transform.parent == null).ForEach (Object.Destroy);
				string wkLevel = mLevel;
				mLevel = null;
				scenes [wkLevel] ();
			}
			GameObject.all.RemoveAll (g => g.destroyed);
		}
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60;
	}

	public static class Input
	{
		internal static bool tapped = false;
		internal static bool mouseDown = false;
		internal static float horizontal = 0;
		public static int touchCount = 0;

		public static bool GetMouseButtonDown (int button)
		{
			return mouseDown && button == 0;
		}

		public static float GetAxis (string axisName)
		{
			return axisName == "Horizontal" ? horizontal : 0;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;

		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> mValues = new Dictionary<string, int> ();

		/// <summary>
		/// Values live only in memory, while Unity's PlayerPrefs persist to disk.
		/// </summary>
		public static int GetInt (string key)
		{
			int wkValue;
			mValues.TryGetValue (key, out wkValue);
			return wkValue;
		}

		public static void SetInt (string key, int value)
		{
			mValues [key] = value;
		}
	}

	public static class Random
	{
		static System.Random mRandom = new System.Random ();

		public static int Range (int min, int max)
		{
			return mRandom.Next (min, max);
		}
	}

	public static class Screen
	{
		public static int width = 800;
	}

	public struct Rect
	{
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public static class GUI
	{
		// The text of the button that the host clicked for this frame.
		internal static string clicked = null;

		/// <summary>
		/// The Rect is ignored and matching text alone counts as a click; Unity hit-tests the
		/// rectangle.
		/// </summary>
		public static bool Button (Rect position, string text)
		{
			return text == clicked;
		}
	}
}
