// Stand-in for the Unity engine's value types, device and asset classes, which can't be had here:
// no screen, sound or download; prefs are kept in PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString ()
		{
			return string.Format ("({0:0.0##}, {1:0.0##})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0f, 0f, 0f);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString ()
		{
			return string.Format ("({0:0.0##}, {1:0.0##}, {2:0.0##})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public static class Mathf
	{
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static float Clamp (float value, float min, float max) { return Math.Min (Math.Max (value, min), max); }
		public static int Abs (int value) { return Math.Abs (value); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		// This host is not a phone; the device may be set to Android.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		// Read back from the file on first use, as Unity keeps prefs between launches.
		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}

		public static string GetString (string key, string defaultValue = "")
		{
			string value;
			return Prefs.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) { Prefs [key] = value; }
		public static int GetInt (string key, int defaultValue = 0) { return int.Parse (GetString (key, defaultValue.ToString ())); }
		public static void SetInt (string key, int value) { Prefs [key] = value.ToString (); }
		public static void DeleteAll () { prefs = new Dictionary<string, string> (); }
		public static void Save () { File.WriteAllLines (file, Prefs.Select (p => p.Key + "\t" + p.Value)); }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 1280;
	}

	public static class Input
	{
		// The device's tilt; the host sets it.
		public static Vector3 acceleration;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	// No download here: the texture is named after the address.
	public class WWW
	{
		public string url;

		public WWW (string url)
		{
			this.url = url;
		}

		public Texture texture { get { return new Texture { name = url }; } }
	}

	public class Texture : Object
	{
	}

	public static class Resources
	{
		// The art is missing: a blank texture named after the path.
		public static Object Load (string path)
		{
			return new Texture { name = path };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Camera : Behaviour
	{
	}

	public class AnimationState
	{
		public float length;
	}

	// Plays no frames: it keeps which clip plays; the scene sets each clip's length.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string clip;

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public void Play (string name) { clip = name; }
		public void PlayQueued (string name) { clip = clip ?? name; }
		public void Stop () { clip = null; }
		public bool IsPlaying (string name) { return clip == name; }
	}

	public class AudioClip : Object
	{
	}

	// No sound here: it keeps what plays and logs each one-shot.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip shot) { Debug.Log ("PlayOneShot " + shot.name); }
	}
}
