// Stand-in for the Unity engine, which can't run here: the host's side of it. The host registers
// a builder for each scene, loads one and runs frames; the stand-in sends the scripts' messages,
// runs Invoke and Destroy timers and finds where two colliders begin to overlap. No physics motion.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The builder of each scene, by its number: it makes the scene's objects.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		/// <summary>The objects in the loaded scene; prefabs are kept out of it.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		internal static int level, pending = -1, frame;
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static bool loading;
		static float fixedTime;

		internal class Timer
		{
			public GameObject owner;
			public float time;
			public Action action;
			public string method;
		}

		/// <summary>Swaps in scene index, as its builder makes it, wakes its active objects and starts their scripts.</summary>
		public static void Load(int index)
		{
			level = index;
			pending = -1;
			objects = new List<GameObject>();
			timers.Clear();
			touching.Clear();
			loading = true;
			scenes[index]();
			loading = false;
			Wake();
			Each(null);
		}

		/// <summary>Takes an object the host made, with its children, out of the scene, to be instantiated.</summary>
		public static void Prefab(GameObject prefab)
		{
			foreach (GameObject o in Tree(prefab))
				objects.Remove(o);
		}

		/// <summary>Runs frames for the given seconds at 60 a second, at least one.</summary>
		public static void Run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0 && !quit; i--)
				Frame();
		}

		static void Frame()
		{
			float dt = Time.timeScale / 60;
			for (fixedTime += dt; fixedTime >= 0.02f; fixedTime -= 0.02f)
			{
				Time.deltaTime = 0.02f;
				Each("FixedUpdate");
				Touch();
			}
			Time.deltaTime = dt;
			Each("Update");
			foreach (Timer timer in timers.ToArray())
				if ((timer.time -= dt) <= 0 && timers.Remove(timer))
					timer.action();
			foreach (GameObject o in destroyed)
			{
				List<GameObject> tree = Tree(o).ToList();
				objects.RemoveAll(tree.Contains);
				timers.RemoveAll(t => tree.Contains(t.owner));
				o.transform.Attach(null);
			}
			destroyed.Clear();
			Input.EndFrame();
			frame++;
			if (pending >= 0)
				Load(pending);
		}

		/// <summary>Sends a message, if any, to each enabled script of each active object, after its Start.</summary>
		static void Each(string message)
		{
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToArray())
					if (m.enabled && o.activeInHierarchy)
					{
						if (!m.started)
						{
							m.started = true;
							m.Send("Start");
						}
						if (message != null)
							m.Send(message);
					}
		}

		/// <summary>Sends Awake to each script of an active object that has not had it.</summary>
		internal static void Wake()
		{
			if (loading)
				return;
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToArray())
					if (!m.awoken && o.activeInHierarchy)
					{
						m.awoken = true;
						m.Send("Awake");
					}
		}

		/// <summary>Finds the colliders of active objects that begin to overlap and tells both sides.</summary>
		static void Touch()
		{
			List<CircleCollider2D> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					if (d.x * d.x + d.y * d.y > (a.radius + b.radius) * (a.radius + b.radius))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					Enter(a, b);
					Enter(b, a);
				}
			touching = now;
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (self.isTrigger || other.isTrigger)
					m.Send("OnTriggerEnter2D", other);
				else
					m.Send("OnCollisionEnter2D", new Collision2D(other));
		}

		static IEnumerable<GameObject> Tree(GameObject o) => o.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(o);
	}
}
