// Stand-in for Unity's engine modules (UnityEngine): application, time, input, storage, resources, cameras,
// physics, navigation, audio and animation. Rendering is left out; physics is sphere colliders against rays,
// navigation is a straight walk on flat ground, audio prints the clip that starts.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform the game actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return EngineHost.loadedLevel; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (string name) { EngineHost.pendingLevel = name; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, whereas Unity gives the real screen's size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return EngineHost.frameTime; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	/// <summary>Kept in the file named by PLAYERPREFS, else one in the user's home folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string path {
			get {
				string p = Environment.GetEnvironmentVariable ("PLAYERPREFS");
				return string.IsNullOrEmpty (p) ? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".sniperhunt-playerprefs") : p;
			}
		}

		static Dictionary<string, string> data {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (path))
						foreach (string line in File.ReadAllLines (path)) {
							string[] kv = line.Split ('\t');
							values [kv [0]] = kv [1];
						}
				}
				return values;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity holds changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set (string key, string value)
		{
			data [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> kv in data)
				lines.Add (kv.Key + "\t" + kv.Value);
			File.WriteAllLines (path, lines);
		}

		public static int GetInt (string key) { string v; return data.TryGetValue (key, out v) ? int.Parse (v) : 0; }
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static string GetString (string key) { string v; return data.TryGetValue (key, out v) ? v : ""; }
		public static void SetString (string key, string value) { Set (key, value); }

		public static void DeleteAll ()
		{
			values = new Dictionary<string, string> ();
			File.Delete (path);
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host fills pressed, released and touches before a frame; they are cleared after it.</summary>
	public static class Input
	{
		public static readonly List<KeyCode> pressed = new List<KeyCode> (), released = new List<KeyCode> ();
		public static readonly List<Touch> touches = new List<Touch> ();
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return released.Contains (key); }
		/// <summary>
		/// The button argument is ignored here and only the first touch counts, whereas Unity tells
		/// mouse buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return touchCount > 0 && touches [0].phase == TouchPhase.Began; }
		public static bool GetMouseButton (int button) { return touchCount > 0 && touches [0].phase != TouchPhase.Ended; }
		public static Vector3 mousePosition { get { return touchCount > 0 ? touches [0].position : new Vector2 (); } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches [index]; }

		internal static void NextFrame ()
		{
			pressed.Clear ();
			released.Clear ();
			touches.Clear ();
		}
	}

	public static class Resources
	{
		public static Object Load (string path) { return Load (path, typeof(Object)); }

		/// <summary>A prefab asked for as a component type gives that component.</summary>
		public static Object Load (string path, Type type)
		{
			Object asset;
			if (!EngineHost.resources.TryGetValue (path, out asset))
				return null;
			if (!type.IsInstanceOfType (asset) && asset is GameObject)
				return ((GameObject)asset).GetComponent (type);
			return type.IsInstanceOfType (asset) ? asset : null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, farClipPlane = 1000;
		public int cullingMask = -1;

		/// <summary>Every point of the view gives the camera's forward, as its centre does.</summary>
		public Ray ViewportPointToRay (Vector3 position) { return new Ray (transform.position, transform.forward); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere collider that the ray meets.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			float best = float.MaxValue;
			foreach (GameObject go in EngineHost.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) {
						SphereCollider s = c as SphereCollider;
						if (s == null || !s.enabled)
							continue;
						Vector3 scale = s.transform.lossyScale, oc = s.transform.TransformPoint (s.center) - ray.origin;
						float r = s.radius * Math.Max (Math.Abs (scale.x), Math.Max (Math.Abs (scale.y), Math.Abs (scale.z)));
						float along = Vector3.Dot (oc, ray.direction), miss = Vector3.Dot (oc, oc) - along * along;
						if (miss > r * r)
							continue;
						float half = (float)Math.Sqrt (r * r - miss), distance = along - half < 0 ? along + half : along - half;
						if (distance < 0 || distance >= best)
							continue;
						best = distance;
						hit = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = s };
					}
			return hit.collider != null;
		}
	}

	/// <summary>The nav mesh is flat ground at the agent's height: the agent walks straight there.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		public bool hasPath { get; private set; }

		public bool SetDestination (Vector3 target)
		{
			destination = new Vector3 (target.x, transform.position.y, target.z);
			hasPath = (destination - transform.position).magnitude > 0.01f;
			return true;
		}

		public void Stop () { hasPath = false; }

		public bool Warp (Vector3 position)
		{
			transform.position = position;
			hasPath = false;
			return true;
		}

		void Update ()
		{
			if (!hasPath)
				return;
			Vector3 to = destination - transform.position;
			float step = speed * Time.deltaTime;
			hasPath = to.magnitude > step;
			transform.position = hasPath ? transform.position + to.normalized * step : destination;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		/// <summary>
		/// channels and stream are ignored and no sample data is made, whereas Unity builds the
		/// clip with those settings.
		/// </summary>
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	/// <summary>Prints the clip's name in place of a speaker.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		int startFrame;

		public bool isPlaying { get { return playing && (loop || (EngineHost.frameCount - startFrame) * EngineHost.frameTime < clip.length); } }
		public void Stop () { playing = false; }

		public void Play ()
		{
			if (clip == null)
				return;
			Console.WriteLine ("[sound] " + clip.name + (loop ? " (loop)" : ""));
			playing = true;
			startFrame = EngineHost.frameCount;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip> ();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;
		double started;

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public bool isPlaying { get { return playing != null && (EngineHost.time - started) * Math.Abs (this [playing].speed) < GetClip (playing).length; } }
		public void AddClip (AnimationClip added, string newName) { added.name = newName; clips.Add (added); }
		public AnimationClip GetClip (string name) { return clips.Find (c => c.name == name); }
		public bool Play () { return clip != null && Play (clip.name); }
		/// <summary>
		/// fadeLength is ignored and the clip starts at once, whereas Unity blends into it over
		/// that time.
		/// </summary>
		public void CrossFade (string name, float fadeLength) { Play (name); }

		public bool Play (string name)
		{
			if (GetClip (name) == null)
				return false;
			playing = name;
			started = EngineHost.time;
			return true;
		}
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	/// <summary>Flat ground at the terrain's height.</summary>
	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain {
			get {
				foreach (GameObject go in EngineHost.objects)
					if (go.activeInHierarchy && go.GetComponent<Terrain> () != null)
						return go.GetComponent<Terrain> ();
				return null;
			}
		}

		public float SampleHeight (Vector3 worldPosition) { return transform.position.y; }
	}
}
