// Stand-in for Unity's engine, written from what src/ calls; not Unity. Time, input, levels, and the frame step that Unity's player runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape, Joystick1Button1, Joystick2Button1, Joystick3Button1, Joystick4Button1 }

	public static class Time
	{
		internal static int frameCount;
		public static float time => (float)(frameCount * 0.02);
		public static float deltaTime => 0.02f;
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		internal static void Hold(Dictionary<string, float> frameAxes, KeyCode[] keys)
		{
			axes = frameAxes ?? new Dictionary<string, float>();
			before = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static float GetAxis(string axisName) => System.Math.Clamp(axes.GetValueOrDefault(axisName), -1, 1);
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
	}

	public static class Application
	{
		// What the scripts asked of the host since the scene was built.
		public static string requestedLevel { get; internal set; }
		public static bool quitRequested { get; internal set; }

		public static void LoadLevel(string name) => requestedLevel = name;
		public static void Quit() => quitRequested = true;
	}

	public static class Host
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Leaves the scene: its objects, the keys held and the level asked for go; time runs on.
		public static void Clear()
		{
			GameObject.live.Clear();
			touching.Clear();
			// Twice: no key is held now, nor the frame before, so the next press counts as down.
			Input.Hold(null, new KeyCode[0]);
			Input.Hold(null, new KeyCode[0]);
			Application.requestedLevel = null;
		}

		// One frame of 0.02 s with these axes and keys held, in Unity's order.
		public static void Step(Dictionary<string, float> axes = null, params KeyCode[] keys)
		{
			Input.Hold(axes, keys);
			List<GameObject> objects = GameObject.live.ToList();
			foreach (MonoBehaviour script in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => !s.started).ToList())
			{
				script.started = true;
				script.Call("Start", null);
			}
			objects.ForEach(o => o.SendMessage("FixedUpdate"));
			Triggers(objects.SelectMany(o => o.components).OfType<Collider>().ToList());
			objects.ForEach(o => o.SendMessage("Update"));
			Time.frameCount++;
		}

		// Two colliders of different objects, one of them a trigger, overlap while their centres are nearer than their radii together.
		static void Triggers(List<Collider> colliders)
		{
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger))
					{
						continue;
					}
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
					{
						if (touching.Add((a, b)))
						{
							Send(a, b, "OnTriggerEnter");
						}
						Send(a, b, "OnTriggerStay");
					}
					else if (touching.Remove((a, b)))
					{
						Send(a, b, "OnTriggerExit");
					}
				}
			}
		}

		static void Send(Collider a, Collider b, string message)
		{
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}
	}
}
