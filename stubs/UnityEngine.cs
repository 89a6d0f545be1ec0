// Stand-in for the Unity engine: what src/ and the start use, and a plain frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public static Vector3 operator * (Vector3 a, float d)
		{
			a.x *= d;
			a.y *= d;
			a.z *= d;
			return a;
		}
	}

	public static class Time {
		/// <summary>
		/// The frame time is fixed at 1/60 second, unlike Unity, which measures each frame.
		/// </summary>
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public static class Debug {
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class GameObject {
		public string name;
		public Transform transform;
		List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public static GameObject Find (string name)
		{
			return Engine.objects.Find (o => o.name == name);
		}
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (c => c is T);
		}
		public void SendMessage (string methodName)
		{
			foreach (Component c in components)
				c.Call (methodName);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
		internal void Call (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, null);
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke (string methodName, float time)
		{
			Engine.pending.Add (Tuple.Create (Time.time + time, this, methodName));
		}
		public bool IsInvoking (string methodName)
		{
			return Engine.pending.Exists (p => p.Item2 == this && p.Item3 == methodName);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public float heading;

		/// <summary>
		/// Only y is added to heading, in degrees, and x and z are ignored, unlike Unity, which
		/// rotates about all three axes.
		/// </summary>
		public void Rotate (float x, float y, float z)
		{
			heading += y;
		}
		public Vector3 forward {
			get {
				double angle = heading * Math.PI / 180;
				return new Vector3 { x = (float)Math.Sin (angle), z = (float)Math.Cos (angle) };
			}
		}
	}

	public class CharacterController : Component {
		public bool isGrounded;

		/// <summary>
		/// There are no colliders here: y is clamped at 0 as the only ground, unlike Unity, which
		/// moves against scene colliders.
		/// </summary>
		public void Move (Vector3 motion)
		{
			Vector3 p = transform.position;
			p.x += motion.x;
			p.y = Math.Max (p.y + motion.y, 0);
			p.z += motion.z;
			isGrounded = p.y == 0;
			transform.position = p;
		}
	}

	public class Animation : Component {
		public string playing;
		public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();

		public AnimationClip GetClip (string name)
		{
			return clips[name];
		}
		public void Play (string name)
		{
			// Only the name is recorded, even for a clip missing from clips, unlike Unity, which
			// plays the clip.
			playing = name;
		}
	}

	public class AnimationClip {
		public float length;
	}

	public class AudioClip {
		public string name;
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		float end;

		public bool isPlaying { get { return Time.time < end; } }
		public void Play ()
		{
			end = Time.time + clip.length;
			Console.WriteLine ("Sound: " + clip.name + " at volume " + volume);
		}
		public void Stop ()
		{
			end = 0;
		}
	}

	// The engine's own loop, which no script calls; not a Unity API.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Tuple<float, MonoBehaviour, string>> pending = new List<Tuple<float, MonoBehaviour, string>> ();

		public static void NewScene ()
		{
			objects.Clear ();
			pending.Clear ();
			Time.time = 0;
		}
		public static void Wake ()
		{
			Send ("Awake");
			Send ("Start");
		}
		public static void Frame ()
		{
			Time.time += Time.deltaTime;
			Send ("Update");
			foreach (Tuple<float, MonoBehaviour, string> p in pending.ToArray ())
				if (p.Item1 <= Time.time) {
					pending.Remove (p);
					p.Item2.Call (p.Item3);
				}
		}
		static void Send (string methodName)
		{
			foreach (GameObject o in objects.ToArray ())
				o.SendMessage (methodName);
		}
	}
}
