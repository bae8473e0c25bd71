// Stand-in for the Unity engine's player loop (a host program, not rebuilt): the scenes by build
// index, and frames of 1/60 s that send start messages and Update, resume coroutines, run the
// per-frame hooks (tweens), move rigidbodies, report new contacts and load scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Builders of the scenes by build index; the start fills them.
		/// </summary>
		public static List<Action> scenes = new List<Action>();
		public static event Action frame;
		/// <summary>
		/// How many scenes have been loaded; what belongs to an older scene is left behind.
		/// </summary>
		public static int loads;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static int frames;
		internal static int nextScene = -1;
		internal static bool building;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static double time { get { return frames / 60.0; } }

		public static void Run(float seconds)
		{
			if (nextScene >= 0) { Load(); }
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
			{
				Frame();
			}
		}

		/// <summary>
		/// The key is down for one frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			keys.Add(key);
			Frame();
			keys.Clear();
		}

		static void Frame()
		{
			frames++;
			StartAll();
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
			{
				if (behaviour.on) { behaviour.Send("Update"); }
			}
			foreach (Coroutine routine in routines.ToArray())
			{
				if (!routine.done && time >= routine.resumeAt - 1e-6) { routine.Step(); }
			}
			routines.RemoveAll(r => r.done);
			if (frame != null) { frame(); }
			Physics();
			if (nextScene >= 0) { Load(); }
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void StartAll()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.on && !behaviour.started) { behaviour.started = true; behaviour.Send("Start"); }
			}
		}

		/// <summary>
		/// Destroys every object of the scene, builds the next one, wakes it and starts it.
		/// </summary>
		static void Load()
		{
			int index = nextScene;
			nextScene = -1;
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray())
			{
				Object.DestroyImmediate(root);
			}
			routines.Clear();
			loads++;
			building = true;
			scenes[index]();
			building = false;
			foreach (GameObject root in objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray())
			{
				root.Activate(true);
			}
			StartAll();
		}

		/// <summary>
		/// Moves each rigidbody's object by its velocity; where its collider newly overlaps another,
		/// its scripts get OnCollisionEnter.
		/// </summary>
		static void Physics()
		{
			Collider[] colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider body in colliders)
			{
				var rigidbody = body.GetComponent<Rigidbody>();
				if (rigidbody == null) { continue; }
				body.transform.position += rigidbody.velocity * Time.deltaTime;
				foreach (Collider other in colliders)
				{
					Vector3 gap = other.transform.position - body.transform.position;
					float reach = body.radius + other.radius;
					if (other == body || gap.x * gap.x + gap.y * gap.y + gap.z * gap.z >= reach * reach) { continue; }
					now.Add((body, other));
					if (touching.Contains((body, other))) { continue; }
					var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = body.transform.position + gap * 0.5f } } };
					foreach (MonoBehaviour behaviour in body.gameObject.components.OfType<MonoBehaviour>().Where(b => b.on).ToArray())
					{
						behaviour.Send("OnCollisionEnter", collision);
					}
				}
			}
			touching = now;
		}
	}
}
