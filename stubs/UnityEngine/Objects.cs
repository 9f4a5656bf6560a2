// Stand-in for the Unity engine, which can't run here: objects, components and the Transform
// hierarchy. It draws nothing; positions and rotations are kept for the scripts and the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Copies the object with its children and components into the scene and wakes it.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy(original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake();
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.Attach(parent);
			copy.transform.local = original.transform.local;
			copy.transform.angle = original.transform.angle;
			foreach (Component component in original.components.Skip(1))
				copy.Add(component.Copy());
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>Removes the object at the end of the frame in which t seconds of scaled time have passed.</summary>
		public static void Destroy(GameObject obj, float t = 0)
		{
			Engine.timers.Add(new Engine.Timer { owner = obj, time = t, action = () => Engine.destroyed.Add(obj) });
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				Engine.Wake();
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Add(new T());
			Engine.Wake();
			return component;
		}

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}

		/// <summary>Calls the named method after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = gameObject, time = time, action = () => Send(methodName), method = methodName });
		}

		public bool IsInvoking(string methodName) => Engine.timers.Exists(t => t.owner == gameObject && t.method == methodName);

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Calls the script's method of that name, public or private, if it has one; an exception is printed.</summary>
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
	}

	/// <summary>World position and a rotation about z, through the parent chain.</summary>
	public class Transform : Component
	{
		internal Vector3 local;
		internal float angle;
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform value)
		{
			up?.children.Remove(this);
			up = value;
			value?.children.Add(this);
		}

		float worldAngle => up == null ? angle : angle + up.worldAngle;

		public Vector3 position
		{
			get => up == null ? local : up.position + Turn(local, up.worldAngle);
			set => local = up == null ? value : Turn(value - up.position, -up.worldAngle);
		}

		public Quaternion rotation
		{
			get => Quaternion.Euler(0, 0, worldAngle);
			set => angle = up == null ? value.degrees : value.degrees - up.worldAngle;
		}

		public Vector3 right => Turn(new Vector3(1, 0, 0), worldAngle);

		public Transform GetChild(int index) => children[index];

		static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
		}
	}
}
