// Stand-in for the Unity engine (Unity 4 API): the members src/ calls, and Engine, the frame driver.
// Nothing is drawn or played: what a player would see or hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static List<Collider2D[]> touching = new List<Collider2D[]> ();

		// A fresh start of the program: no objects, no saved values, time at 0.
		public static void Reset ()
		{
			foreach (GameObject o in GameObject.all.ToArray ())
				Object.Destroy (o);
			PlayerPrefs.values.Clear ();
			Time.time = 0;
		}

		public static List<T> Live<T> () where T : Component
		{
			return GameObject.all.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ())
				.Where (c => !(c is Behaviour) || (c as Behaviour).enabled).ToList ();
		}

		public static void Frame ()
		{
			// Time moves a fixed 1/60 second per frame in this stub, unlike Unity, where deltaTime
			// follows real frame time.
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<Collider2D[]> now = new List<Collider2D[]> ();
			List<BoxCollider2D> colliders = Live<BoxCollider2D> ();
			// Only box overlaps are tested, and only OnTriggerEnter2D is sent, once per new pair;
			// Unity also sends OnTriggerStay2D and OnTriggerExit2D.
			foreach (BoxCollider2D a in colliders)
				foreach (BoxCollider2D b in colliders.Skip (colliders.IndexOf (a) + 1))
					if ((a.isTrigger || b.isTrigger) && (a.rigidbody2D || b.rigidbody2D) && a.Overlaps (b)) {
						now.Add (new Collider2D[] { a, b });
						if (!touching.Any (p => p[0] == a && p[1] == b)) {
							a.gameObject.SendMessage ("OnTriggerEnter2D", b);
							b.gameObject.SendMessage ("OnTriggerEnter2D", a);
						}
					}
			touching = now;
			foreach (MonoBehaviour b in Live<MonoBehaviour> ())
				if (b) {
					if (!b.started) {
						b.started = true;
						b.Call ("Start", null);
					}
					b.Call ("Update", null);
				}
			foreach (MonoBehaviour.Routine r in MonoBehaviour.routines.ToArray ())
				if (r.owner && Time.time >= r.due)
					r.Step ();
			MonoBehaviour.routines.RemoveAll (r => !r.owner);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Destruction is immediate here and leaves a GameObject's children alive, unlike Unity,
		/// which destroys at the end of the frame and takes the children too.
		/// </summary>
		public static void Destroy (Object o)
		{
			o.destroyed = true;
			Component c = o as Component;
			if (c != null) {
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject.all.Remove ((GameObject)o);
			foreach (Component part in ((GameObject)o).components)
				part.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object o)
		{
			((o as GameObject) ?? ((Component)o).gameObject).kept = true;
		}

		/// <summary>
		/// The rotation is ignored, and each component is a shallow copy, so references in the copy
		/// still point at the original's objects, where Unity redirects them to the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy ((GameObject)original, null);
			copy.transform.position = position;
			Debug.Log ("spawn " + copy.name + " at (" + position.x + ", " + position.y + ")");
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component c in original.components.Where (c => !(c is Transform)))
				copy.Add ((Component)c.MemberwiseClone ());
			foreach (GameObject child in GameObject.all.Where (o => o.transform.parent == original.transform).ToArray ())
				Copy (child, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name)
		{
			return all.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)Add (new T ());
		}

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				b.started = false;
				b.Call ("Awake", null);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A missing method is skipped silently here, where Unity by default logs an error when
		/// nothing receives the message.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Call (methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float due;

			public void Step ()
			{
				if (!steps.MoveNext ())
					routines.Remove (this);
				else {
					WaitForSeconds wait = steps.Current as WaitForSeconds;
					// yield return null resumes on the next frame, after this frame's Updates.
					due = Time.time + (wait != null ? wait.seconds : Time.deltaTime / 2);
				}
			}
		}

		internal static List<Routine> routines = new List<Routine> ();
		internal bool started;

		internal void Call (string method, object value)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			if (m == null)
				return;
			object result = m.Invoke (m.IsStatic ? null : this, m.GetParameters ().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator)
				StartCoroutine ((IEnumerator)result);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Routine r = new Routine { owner = this, steps = routine };
			routines.Add (r);
			r.Step ();
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string method, float time, float rate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				Call (method, null);
				yield return new WaitForSeconds (rate);
			}
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition, localEulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform = value;
				position = p;
			}
		}

		/// <summary>
		/// There is no rotation or scale: world position is just the parent's position plus the
		/// local offset.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles { get { return localEulerAngles; } }

		public void Translate (Vector3 translation)
		{
			localPosition = localPosition + translation;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 right = new Vector2 (1, 0);

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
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
		public float x, y, z;
		public static Vector3 right = new Vector3 (1, 0, 0);

		public Vector3 (float x, float y, float z = 0)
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
			return a + b * -1;
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return a * (1 / d);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Time
	{
		public static float time, timeSinceLevelLoad, deltaTime = 1f / 60;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void CaptureScreenshot (string filename)
		{
			Debug.Log ("screenshot " + filename);
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("open " + url);
		}

		/// <summary>
		/// OnLevelWasLoaded gets no level index here, unlike Unity, which passes one.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Debug.Log ("load " + name);
			foreach (GameObject o in GameObject.all.Where (o => !o.kept).ToArray ())
				Object.Destroy (o);
			Time.timeSinceLevelLoad = 0;
			Engine.scenes[name] ();
			foreach (GameObject o in GameObject.all.ToArray ())
				o.SendMessage ("OnLevelWasLoaded");
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int> ();

		/// <summary>
		/// Values live only in memory and are lost when the program ends, unlike Unity, which saves
		/// them.
		/// </summary>
		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.ContainsKey (key) ? values[key] : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	public class AudioListener : Behaviour
	{
		public AudioVelocityUpdateMode velocityUpdateMode;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, dopplerLevel, panLevel;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		float end, pausedFor;

		/// <summary>
		/// Playing is only a timer: each clip lasts 1 second unless its length is changed.
		/// </summary>
		public bool isPlaying { get { return Time.time < end; } }

		public void Play ()
		{
			if (pausedFor > 0) {
				end = Time.time + pausedFor;
				pausedFor = 0;
			} else if (clip) {
				Debug.Log ("music " + clip.name);
				end = loop ? float.MaxValue : Time.time + clip.length;
			}
		}

		public void PlayOneShot (AudioClip clip)
		{
			Debug.Log ("sound " + clip.name);
			end = Math.Max (end, Time.time + clip.length);
		}

		public void Stop ()
		{
			end = pausedFor = 0;
		}

		public void Pause ()
		{
			pausedFor = Math.Max (end - Time.time, pausedFor);
			end = 0;
		}
	}

	/// <summary>
	/// SetTrigger only logs a name that differs from the previous one and drives no animation.
	/// </summary>
	public class Animator : Behaviour
	{
		string trigger;

		public void SetTrigger (string name)
		{
			if (name != trigger)
				Debug.Log (gameObject.name + " " + name);
			trigger = name;
		}
	}

	public class ParticleSystem : Component
	{
		public void Emit (int count)
		{
			Debug.Log (gameObject.name + " emits " + count);
		}
	}

	public class Renderer : Behaviour
	{
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
	}

	/// <summary>
	/// No physics runs in this stub: gravityScale is only stored, and nothing falls.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (BoxCollider2D other)
		{
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs (d.x) * 2 < size.x + other.size.x && Math.Abs (d.y) * 2 < size.y + other.size.y;
		}
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}

		public static void ShowLeaderboardUI ()
		{
			Active.ShowLeaderboardUI ();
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
