// Stand-in for the Unity engine, not Unity: only the members that src/ calls, plus the little that
// the example needs to lay out scenes (Engine) and drive frames. No physics and no rendering: sound,
// addresses and quitting are printed as lines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static float Distance (Vector3 a, Vector3 b) => MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public override string ToString () => $"({Engine.F (x)}, {Engine.F (y)}, {Engine.F (z)})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () => $"({Engine.F (r)}, {Engine.F (g)}, {Engine.F (b)}, {Engine.F (a)})";
	}

	public class Object
	{
		public string name;

		public static Object Instantiate (Object original) => Engine.Copy (original, null);
		/// <summary>
		/// The rotation argument is ignored in this stub; Unity applies it to the copy.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Copy (original, position);
		/// <summary>
		/// Only a GameObject can be destroyed in this stub: a Component fails the cast and throws,
		/// whereas Unity removes just that component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) => Engine.Destroy ((GameObject)obj, t);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, destroyed;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component Clone () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time) => Engine.Later (gameObject, time, () => Engine.Send (this, methodName));
	}

	public class Transform : Component
	{
		Vector3 local;
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;

		/// <summary>Kept as an offset from the parent, so a child moves with it.</summary>
		public Vector3 position {
			get => parent == null ? local : parent.position + local;
			set => local = parent == null ? value : value - parent.position;
		}

		/// <summary>From the yaw (y) and pitch (x) angles, as Unity turns +z.</summary>
		public Vector3 forward {
			get {
				float yaw = localEulerAngles.y * MathF.PI / 180, pitch = localEulerAngles.x * MathF.PI / 180;
				return new Vector3 (MathF.Sin (yaw) * MathF.Cos (pitch), -MathF.Sin (pitch), MathF.Cos (yaw) * MathF.Cos (pitch));
			}
		}

		public Transform GetChild (int index) => children [index];
		public int GetSiblingIndex () => (parent?.children ?? Engine.objects.Select (o => o.transform).Where (t => t.parent == null).ToList ()).IndexOf (this);

		public void SetParent (Transform newParent)
		{
			var world = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			position = world;
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;

		/// <summary>A force over one 0.02 s step on a mass of 1; nothing moves the body after.</summary>
		public void AddForce (Vector3 force) => velocity += force * 0.02f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Animator : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			if (enabled && gameObject.activeInHierarchy)
				Console.WriteLine ("sound: " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first active object with a Camera, whatever its tag; Unity's main camera is the one
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		/// <summary>An 800 x 600 screen seen through a 60 degree vertical field of view, at depth z.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			float half = point.z * MathF.Tan (MathF.PI / 6) / 300;
			float yaw = transform.localEulerAngles.y * MathF.PI / 180;
			var forward = transform.forward;
			var right = new Vector3 (MathF.Cos (yaw), 0, -MathF.Sin (yaw));
			var up = new Vector3 (forward.y * right.z - forward.z * right.y, forward.z * right.x - forward.x * right.z, forward.x * right.y - forward.y * right.x);
			return transform.position + forward * point.z + right * ((point.x - 400) * half) + up * ((point.y - 300) * half);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only, so values last for the process and are not saved to disk as Unity
		/// saves them.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out var value) ? value : 0;
		public static void SetInt (string key, int value) => ints [key] = value;
		public static bool HasKey (string key) => ints.ContainsKey (key);
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (int index) => Engine.pending = index;
		public static void LoadLevel (string name) => Engine.pending = Engine.scenes.FindIndex (s => s.name == name);
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);

		public static void Quit ()
		{
			Console.WriteLine ("the game quits");
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// A fixed 0.02 s per frame scaled by timeScale, unlike Unity's measured frame time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode key;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetKeyDown (KeyCode code) => key == code;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) => Application.LoadLevel (sceneBuildIndex);
	}
}
