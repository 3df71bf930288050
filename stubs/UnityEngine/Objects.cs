// A plain stand-in for the engine's objects, not the engine: only the members that the scripts
// and the example host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool Gone => false;

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.SelectMany(g => g.Components).FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Clones the whole hierarchy, wakes the clone's behaviours and returns the clone's part of
		/// the same kind as the original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var Source = original as GameObject ?? ((Component)original).gameObject;
			var Clone = Source.Clone(position - Source.transform.position, null);
			Clone.name = Source.name + "(Clone)";
			Clone.transform.rotation = rotation;
			foreach(var Part in Clone.Tree().SelectMany(g => g.Components).ToList()) { Engine.Send(Part, "Awake"); }
			if(original is GameObject) { return Clone; }
			return Clone.Components[Source.Components.IndexOf((Component)original)];
		}

		/// <summary>
		/// Unity destroys at the end of the frame and also removes a component that is passed in;
		/// this stub destroys a GameObject and its children at once and ignores components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if(obj is GameObject Target)
			{
				foreach(var Part in Target.Tree().ToList()) { Engine.Objects.Remove(Part); Part.Destroyed = true; }
			}
		}

		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool DeadA = (object)a == null || a.Gone, DeadB = (object)b == null || b.Gone;
			return DeadA || DeadB ? DeadA && DeadB : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		internal bool Destroyed;
		private readonly bool Live;

		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		/// <summary>A GameObject that is not live is a prefab: not updated, found or triggered.</summary>
		internal GameObject(string name, bool live)
		{
			this.name = name;
			Live = live;
			transform = new Transform();
			Add(transform);
			if(live) { Engine.Objects.Add(this); }
		}

		internal override bool Gone => Destroyed;

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(g => g.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var Part = new T();
			Add(Part);
			if(Live) { Engine.Send(Part, "Awake"); }
			return Part;
		}

		public T GetComponent<T>() where T : Component
		{
			return Components.OfType<T>().FirstOrDefault();
		}

		private void Add(Component part)
		{
			part.gameObject = this;
			Components.Add(part);
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.Children.SelectMany(c => c.gameObject.Tree()));
		}

		/// <summary>A live copy moved by offset, with copies of the components' public fields.</summary>
		internal GameObject Clone(Vector3 offset, Transform parent)
		{
			var Copy = new GameObject(name);
			Copy.transform.position = transform.position + offset;
			Copy.transform.rotation = transform.rotation;
			Copy.transform.parent = parent;
			foreach(var Part in Components.Where(c => !(c is Transform)))
			{
				var PartCopy = (Component)Activator.CreateInstance(Part.GetType());
				// Only public fields are copied here, and references are copied as they are. Unity
				// also copies serialized private fields and points references inside the cloned
				// hierarchy at the clones.
				foreach(var Field in Part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) { Field.SetValue(PartCopy, Field.GetValue(Part)); }
				Copy.Add(PartCopy);
			}
			foreach(var Child in transform.Children) { Child.gameObject.Clone(offset, Copy.transform); }
			return Copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Light light => gameObject.GetComponent<Light>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Gone => gameObject.Destroyed;
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool Started;
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each transform keeps its own world position here, so children do not move with their
		/// parent, unlike in Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform ParentTransform;

		public Transform parent
		{
			get => ParentTransform;
			set
			{
				ParentTransform?.Children.Remove(this);
				ParentTransform = value;
				value?.Children.Add(this);
			}
		}

		/// <summary>Turns the forward axis (z) to the point, keeping no roll.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			var Way = worldPosition - position;
			var Flat = Math.Sqrt(Way.x * Way.x + Way.z * Way.z);
			rotation = Quaternion.Euler((float)(Math.Atan2(-Way.y, Flat) * 180 / Math.PI), (float)(Math.Atan2(Way.x, Way.z) * 180 / Math.PI), 0);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var Turn = Quaternion.AngleAxis(angle, axis);
			position = point + Turn * (position - point);
			rotation = Turn * rotation;
		}
	}
}
