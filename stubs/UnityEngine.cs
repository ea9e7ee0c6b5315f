// Stand-in for the game engine's scripting API, which is not on these machines: only the members that
// src/ and example/ call. Engine is the host's side: the loaded scene, the waiting calls, one frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object { public string name; }
	public class Sprite : Object { }
	public class Material : Object { }

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class Renderer : Component { public Material material; }
	public class Collider : Component { }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Animator : Behaviour { }
	public class Collision { public GameObject gameObject; public Transform transform => gameObject.transform; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal void Call (string methodName, params object[] args) {
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
		public void Invoke (string methodName, float time) { StartCoroutine (After (methodName, time)); }
		IEnumerator After (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Call (methodName);
		}
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) Engine.waiting.Add ((Engine.clock + (routine.Current is WaitForSeconds w ? w.seconds : 0), this, routine));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new ();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		/// <summary>
		/// Calls the named method on each MonoBehaviour here and skips silently when none has it,
		/// where Unity's default SendMessage logs an error for want of a receiver.
		/// </summary>
		public void SendMessage (string methodName, object value) { foreach (var s in components.OfType<MonoBehaviour> ().ToArray ()) s.Call (methodName, value); }
		public static GameObject Find (string name) { return Engine.scene.FirstOrDefault (o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.scene.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag); }
	}

	public class Transform : Component {
		readonly List<Transform> children = new ();
		public Vector3 position;
		public Quaternion rotation = new () { q = N.Quaternion.Identity };
		/// <summary>
		/// Only adds this to the new parent's children: the old parent keeps it and a null parent
		/// throws, whereas Unity moves the child and makes it a root on null.
		/// </summary>
		public Transform parent { get; set { field = value; value.children.Add (this); } }
		public Transform GetChild (int index) { return children[index]; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			var v = N.Vector3.Lerp (new (a.x, a.y, a.z), new (b.x, b.y, b.z), Math.Clamp (t, 0, 1));
			return new Vector3 (v.X, v.Y, v.Z);
		}
		public override string ToString () { return $"({x:F1}, {y:F1}, {z:F1})"; }
	}

	public struct Quaternion {
		public N.Quaternion q;
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) { return new () { q = N.Quaternion.Lerp (a.q, b.q, Math.Clamp (t, 0, 1)) }; }
	}

	public static class Time {
		public static float deltaTime, timeScale = 1;
		public static float time => (float) Engine.clock;
	}
	public static class AudioListener { public static bool pause; }

	public static class Application {
		public static int loadedLevel;
		/// <summary>
		/// Sets the index and clears the scene and the waiting calls but loads no objects, unlike
		/// Unity; Program.Load builds them.
		/// </summary>
		public static void LoadLevel (int index) {
			loadedLevel = index;
			Engine.scene.Clear ();
			Engine.waiting.Clear ();
		}
		public static void OpenURL (string url) { Console.WriteLine ("Opens " + url); }
	}

	public static class PlayerPrefs {
		const string File = "playerprefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs => prefs ??= System.IO.File.Exists (File)
			? System.IO.File.ReadAllLines (File).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new ();
		public static int GetInt (string key) { return Prefs.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) {
			Prefs[key] = value;
			System.IO.File.WriteAllLines (File, Prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Engine {
		public static readonly List<GameObject> scene = new ();
		internal static double clock;
		internal static readonly List<(double due, MonoBehaviour owner, IEnumerator routine)> waiting = new ();
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (var s in scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ()) {
				if (!s.enabled) continue;
				if (!s.started) s.Call ("Start");
				s.started = true;
				s.Call ("Update");
			}
			foreach (var w in waiting.Where (w => w.due <= clock).ToArray ())
				if (waiting.Remove (w)) w.owner.StartCoroutine (w.routine);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Image : Component { public Sprite sprite; }
	public class Button : Component {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ();
		public class ButtonClickedEvent {
			Action listeners;
			public void AddListener (Action call) { listeners += call; }
			public void Invoke () { listeners?.Invoke (); }
		}
	}
}
