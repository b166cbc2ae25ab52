// Stand-in for Unity's engine, written from what src/ calls; not Unity. Scene objects and the components on them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public Transform transform { get; }

		// A new object is live in the scene until the host clears it.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Calls the method of that name, public or private, on every script of this object that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				script.Call(methodName, value);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal void Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
	}

	public class Camera : Component
	{
	}

	public class Light : Component
	{
		public float intensity { get; set; } = 1;
	}

	// Named parameters, false or 0 until set.
	public class Animator : Component
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool GetBool(string name) => GetFloat(name) != 0;
		public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
		public float GetFloat(string name) => parameters.GetValueOrDefault(name);
		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	// A sphere around its object's position; the host tests it for overlaps with the others.
	public class Collider : Component
	{
		public float radius;
		public bool isTrigger;
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = motion * (1 / Time.deltaTime);
		}
	}
}
