// Stands in for the Unity engine: a plain stand-in with only what the scripts, the example and the tests call.
// One Engine.Frame is one frame: held keys, Start, Update, FixedUpdate, physics, then coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj)
		{
			// Destruction is immediate here: the object and its components test false at once,
			// unlike Unity, which destroys at the end of the current frame.
			obj.destroyed = true;
			if (obj is GameObject go)
				go.components.ForEach (c => c.destroyed = true);
		}

		public static implicit operator bool (Object obj) { return !(obj is null) && !obj.destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
	}

	public class GameObject : Object
	{
		public string tag;
		public int layer;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public Transform transform { get { return GetComponent<Transform> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		/// <summary>
		/// A component without the method is skipped silently, unlike Unity's default SendMessage,
		/// which logs an error when no component receives it.
		/// </summary>
		public void SendMessage (string methodName, params object[] args)
		{
			foreach (var c in components.ToArray ())
				Call (c, methodName, args);
		}

		internal static void Call (Component c, string methodName, params object[] args)
		{
			var method = c.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (!c || method == null)
				return;
			if (method.Invoke (c, args) is IEnumerator routine)
				((MonoBehaviour)c).StartCoroutine (routine);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText> (); } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture> (); } }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine)
		{
			if (this && routine.MoveNext ())
				Engine.coroutines.Add ((this, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		public static void print (object message) { Console.WriteLine (message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material
	{
		public Texture mainTexture;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Renderer : Component { public Material material = new Material (); }
	public class GUIText : Component { public string text; }

	public class GUITexture : Component
	{
		public Texture texture;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Collider : Component
	{
		public Vector3 size;
		public bool isTrigger;

		internal bool Overlaps (Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs (a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs (a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce (Vector3 force) { velocity = velocity + force * Time.deltaTime; }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.1 seconds a frame, unlike Unity, where deltaTime varies with the frame rate.
		/// </summary>
		public static float deltaTime = 0.1f;
		public static float time;
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) { return Math.Max (min, Math.Min (max, value)); }

		// The exact step of a critically damped spring toward target, settling in about smoothTime.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2 / smoothTime, fall = (float)Math.Exp (-omega * Time.deltaTime);
			float lead = (currentVelocity + omega * (current - target)) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * lead) * fall;
			return target + (current - target + lead) * fall;
		}
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string> (), last = new HashSet<string> ();
		public static bool GetKey (KeyCode key) { return held.Contains (key.ToString ().ToLower ()); }
		public static bool GetKeyDown (string name) { return held.Contains (name) && !last.Contains (name); }
		public static bool GetButtonDown (string buttonName) { return GetKeyDown (buttonName); }
		public static bool GetButtonUp (string buttonName) { return last.Contains (buttonName) && !held.Contains (buttonName); }
		/// <summary>
		/// Ignores axisName and jumps straight to -1, 0 or 1 from the right and left keys, unlike
		/// Unity's keyboard axes, which ease toward these values.
		/// </summary>
		public static float GetAxis (string axisName) { return (held.Contains ("right") ? 1 : 0) - (held.Contains ("left") ? 1 : 0); }
	}

	public static class Application
	{
		public static object levelToLoad;
		public static bool hasQuit;
		public static void LoadLevel (int index) { levelToLoad = index; }
		public static void LoadLevel (string name) { levelToLoad = name; }
		public static void Quit () { hasQuit = true; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static IEnumerable<Collider> colliders { get { return Engine.objects.Where (o => o).Select (o => o.GetComponent<Collider> ()).Where (c => c); } }

		public static bool Raycast (Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			foreach (var c in colliders.Where (c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0)) {
				float near = 0, far = distance;
				var p = c.transform.position;
				foreach (var (o, d, centre, size) in new[] { (origin.x, direction.x, p.x, c.size.x), (origin.y, direction.y, p.y, c.size.y) }) {
					if (d == 0 && Math.Abs (o - centre) > size / 2)
						far = -1;
					if (d == 0)
						continue;
					float t1 = (centre - size / 2 - o) / d, t2 = (centre + size / 2 - o) / d;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far)
					return true;
			}
			return false;
		}

		// Gravity pulls each Rigidbody, which lands on top of a solid collider; then the triggers are told who enters and leaves.
		internal static void Step ()
		{
			foreach (var body in Engine.objects.Where (o => o).Select (o => o.GetComponent<Rigidbody> ()).Where (b => b)) {
				body.velocity.y -= 9.81f * Time.deltaTime;
				var own = body.gameObject.GetComponent<Collider> ();
				float half = own ? own.size.y / 2 : 0, bottom = body.position.y - half;
				var next = body.position + body.velocity * Time.deltaTime;
				foreach (var c in colliders.Where (c => !c.isTrigger && c != own)) {
					float top = c.transform.position.y + c.size.y / 2;
					if (bottom >= top && next.y - half < top && Math.Abs (next.x - c.transform.position.x) < (c.size.x + (own ? own.size.x : 0)) / 2) {
						next.y = top + half;
						body.velocity.y = 0;
					}
				}
				body.position = next;
			}
			foreach (var trigger in colliders.Where (c => c.isTrigger).ToArray ())
				foreach (var other in colliders.Where (c => c != trigger).ToArray ()) {
					// Only the trigger's own object gets the message, and no Rigidbody is needed,
					// unlike Unity, which tells both objects and needs a Rigidbody on one of them.
					if (trigger.Overlaps (other) && touching.Add ((trigger, other)))
						trigger.gameObject.SendMessage ("OnTriggerEnter", other);
					else if (!trigger.Overlaps (other) && touching.Remove ((trigger, other)))
						trigger.gameObject.SendMessage ("OnTriggerExit", other);
				}
		}
	}

	// The engine's loop: the loaded level's objects and the running coroutines.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)> ();

		public static void Frame (params string[] keys)
		{
			Input.last = Input.held;
			Input.held = new HashSet<string> (keys);
			Time.time += Time.deltaTime;
			objects.RemoveAll (o => !o);
			var live = objects.ToArray ();
			foreach (var c in live.SelectMany (o => o.components).Where (c => !c.started).ToArray ()) {
				c.started = true;
				GameObject.Call (c, "Start");
			}
			// Update then FixedUpdate once each per frame, unlike Unity, where FixedUpdate runs
			// zero or more times per frame, before Update.
			foreach (var o in live)
				o.SendMessage ("Update");
			foreach (var o in live)
				o.SendMessage ("FixedUpdate");
			Physics.Step ();
			var due = coroutines.FindAll (c => Time.time >= c.resumeAt);
			coroutines.RemoveAll (c => Time.time >= c.resumeAt || !c.owner);
			foreach (var c in due)
				c.owner.StartCoroutine (c.routine);
		}
	}
}
