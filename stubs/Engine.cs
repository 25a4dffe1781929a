// Part of the Unity engine stand-in, not Unity: the player loop. It keeps the build list, the loaded
// scene's objects and the pending invokes, and runs one 0.02 s frame at a time for the example.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<(string name, Action layout)> scenes = new List<(string, Action)> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		static readonly List<(double due, GameObject owner, Action act)> later = new List<(double, GameObject, Action)> ();
		static double time, fixedTime;
		internal static int? pending;
		public static bool quit;

		internal static string F (float f) => f.ToString ("0.###", CultureInfo.InvariantCulture);

		public static void AddScene (string name, Action layout) => scenes.Add ((name, layout));

		/// <summary>Keeps an object and its children out of the scene, as a prefab for Instantiate.</summary>
		public static void Prefab (GameObject prefab) => objects.RemoveAll (Tree (prefab).Contains);

		/// <summary>The newest active object of that name, or null.</summary>
		public static GameObject Find (string name) => objects.LastOrDefault (o => o.name == name && o.activeInHierarchy);

		static IEnumerable<GameObject> Tree (GameObject root) =>
			root.transform.children.SelectMany (c => Tree (c.gameObject)).Prepend (root).ToList ();

		static IEnumerable<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		internal static void Send (MonoBehaviour to, string message, params object[] args)
		{
			var method = to.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (to, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Broadcast (string message)
		{
			foreach (var b in Behaviours ())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
					Send (b, message);
		}

		internal static void Later (GameObject owner, float t, Action act) => later.Add ((time + t, owner, act));

		/// <summary>One frame: FixedUpdate on scaled time, Update, the invokes that are due, then EndFrame.</summary>
		public static void Frame ()
		{
			double step = 0.02 * Time.timeScale;
			time += step;
			for (fixedTime += step; fixedTime >= 0.02 - 1e-9; fixedTime -= 0.02)
				Broadcast ("FixedUpdate");
			Broadcast ("Update");
			var due = later.Where (l => l.due <= time + 1e-6).OrderBy (l => l.due).ToList ();
			later.RemoveAll (due.Contains);
			foreach (var l in due)
				if (!l.owner.destroyed)
					l.act ();
			Input.mouseDown = false;
			Input.key = KeyCode.None;
			EndFrame ();
		}

		/// <summary>Applies the pending scene load, then starts every behaviour that has not started.</summary>
		public static void EndFrame ()
		{
			if (pending is int index) {
				pending = null;
				if (index < 0 || index >= scenes.Count) {
					Console.WriteLine ("no such scene in the build");
				} else {
					objects = new List<GameObject> ();
					later.Clear ();
					Application.loadedLevel = index;
					Application.loadedLevelName = scenes [index].name;
					scenes [index].layout ();
				}
			}
			foreach (var b in Behaviours ())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
		}

		internal static Object Copy (Object original, Vector3? position)
		{
			var copy = Copy (original as GameObject ?? ((Component)original).gameObject, null);
			copy.name += "(Clone)";
			if (position is Vector3 p)
				copy.transform.position = p;
			return original is Component c ? copy.components.First (k => k.GetType () == c.GetType ()) : copy;
		}

		static GameObject Copy (GameObject source, Transform parent)
		{
			var copy = new GameObject (source.name) { tag = source.tag, active = source.active };
			copy.transform.SetParent (parent);
			copy.transform.position = source.transform.position;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (var c in source.components.Skip (1)) {
				var k = c.Clone ();
				k.gameObject = copy;
				if (k is MonoBehaviour m)
					m.started = false;
				copy.components.Add (k);
			}
			foreach (var child in source.transform.children)
				Copy (child.gameObject, copy.transform);
			return copy;
		}

		internal static void Destroy (GameObject target, float t)
		{
			if (t > 0) {
				Later (target, t, () => Destroy (target, 0));
				return;
			}
			foreach (var o in Tree (target)) {
				o.destroyed = true;
				objects.Remove (o);
			}
			target.transform.SetParent (null);
		}

		/// <summary>A contact: the message goes to each object's behaviours with the other. An object
		/// that is inactive, or has no enabled collider, takes no contact.</summary>
		public static void Contact (string message, GameObject a, GameObject b)
		{
			if (a.GetComponent<Collider> ()?.enabled != true || b.GetComponent<Collider> ()?.enabled != true)
				return;
			foreach (var (to, other) in new[] { (a, b), (b, a) })
				foreach (var behaviour in to.components.OfType<MonoBehaviour> ().ToList ())
					Send (behaviour, message, message == "OnCollisionEnter" ? new Collision { gameObject = other } : other.GetComponent<Collider> ());
		}

		/// <summary>A UI button: calls the public method of that name on the first behaviour on an active
		/// object that has it, enabled or not, as a Unity button does.</summary>
		public static bool Press (string method)
		{
			var (target, found) = Behaviours ().Where (b => b.gameObject.activeInHierarchy)
				.Select (b => (b, b.GetType ().GetMethod (method, Type.EmptyTypes))).FirstOrDefault (t => t.Item2 != null);
			found?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return found != null;
		}

		public static void Show ()
		{
			Console.WriteLine ($"scene {Application.loadedLevelName} ({Application.loadedLevel}), time scale {F (Time.timeScale)}");
			foreach (var o in objects.Where (o => o.activeInHierarchy)) {
				var line = $"{o.name} at {o.transform.position}, angles {o.transform.localEulerAngles}";
				foreach (var c in o.components)
					line += c switch {
						Text t => $", text \"{t.text}\"",
						Slider s => $", value {F (s.value)}",
						Image i => $", colour {i.color}",
						Rigidbody r => $", velocity {r.velocity}, gravity {(r.useGravity ? "on" : "off")}, constraints {r.constraints}",
						Animator a => $", animator {(a.enabled ? "on" : "off")}",
						AudioSource s => $", sound {(s.enabled ? "on" : "off")}",
						_ => ""
					};
				Console.WriteLine (line);
			}
		}
	}
}
