// A plain stand-in for the engine's own part, not the engine: the frame loop, messages, physics
// steps and triggers, input for one frame, and what the host reads back. Collisions other than
// triggers, rendering and real sound are left out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const int FramesPerSecond = 50;
		public const float FrameTime = 1f / FramesPerSecond;

		/// <summary>Frames run so far; game time is this times FrameTime.</summary>
		public static int Frames;
		/// <summary>The live scene, in the order the objects were made.</summary>
		public static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>The labels drawn in the last frame.</summary>
		public static List<string> Labels = new List<string>();
		public static readonly List<(float Time, string Sound)> Sounds = new List<(float, string)>();
		public static bool Quitted;

		internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> Buttons = new HashSet<string>();
		private static readonly HashSet<(Collider, Collider)> Inside = new HashSet<(Collider, Collider)>();
		private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			Objects.Clear();
			Frames = 0;
			Labels = new List<string>();
			Sounds.Clear();
			Quitted = false;
			Keys.Clear();
			Buttons.Clear();
			Inside.Clear();
			Screen.showCursor = true;
		}

		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>Holds the key down for the next frame.</summary>
		public static void Press(KeyCode key) { Keys.Add(key); }

		/// <summary>Holds the left mouse button, the "Fire1" button, down for the next frame.</summary>
		public static void Click() { Buttons.Add("Fire1"); }

		/// <summary>Runs the frames of that much game time, or until the game quits.</summary>
		public static void Run(float seconds, Action afterEachFrame = null)
		{
			for(int Frame = (int)Math.Round(seconds * FramesPerSecond); Frame > 0 && !Quitted; Frame--)
			{
				RunFrame();
				afterEachFrame?.Invoke();
			}
		}

		/// <summary>
		/// Start for behaviours not started yet, the physics step (moves, triggers, FixedUpdate),
		/// Update and OnGUI; then input is let go and time moves on.
		/// </summary>
		public static void RunFrame()
		{
			foreach(var Behaviour in Behaviours().Where(b => !b.Started))
			{
				Behaviour.Started = true;
				Send(Behaviour, "Start");
			}
			foreach(var Body in Live<Rigidbody>()) { Body.transform.position += Body.velocity * FrameTime; }
			var Colliders = Live<Collider>();
			foreach(var Trigger in Colliders.Where(c => c.isTrigger))
			{
				foreach(var Other in Colliders.Where(c => c.rigidbody != null))
				{
					var Reach = Trigger.radius + Other.radius;
					if((Trigger.transform.position - Other.transform.position).magnitude > Reach) { Inside.Remove((Trigger, Other)); }
					else if(Inside.Add((Trigger, Other))) { Broadcast(Trigger.gameObject, "OnTriggerEnter", Other); }
				}
			}
			Broadcast(null, "FixedUpdate");
			Broadcast(null, "Update");
			Labels = new List<string>();
			Broadcast(null, "OnGUI");
			Keys.Clear();
			Buttons.Clear();
			Frames++;
		}

		private static List<T> Live<T>() where T : Component
		{
			return Objects.SelectMany(g => g.Components.OfType<T>()).ToList();
		}

		private static List<MonoBehaviour> Behaviours() { return Live<MonoBehaviour>(); }

		/// <summary>Sends the message to the started behaviours of one object, or of all.</summary>
		private static void Broadcast(GameObject target, string message, params object[] args)
		{
			foreach(var Behaviour in Behaviours().Where(b => b.Started && !b.Gone && (target == null || b.gameObject == target)))
			{
				Send(Behaviour, message, args);
			}
		}

		/// <summary>Calls the method of that name, private too, where the component has one.</summary>
		internal static void Send(Component target, string message, params object[] args)
		{
			var Key = (target.GetType(), message);
			if(!Messages.TryGetValue(Key, out var Method))
			{
				Messages[Key] = Method = Key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			Method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
