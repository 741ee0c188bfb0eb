/*
 * Stand-in for the Unity engine (its 3.x/4.x API), not the engine: the object model of
 * GameObjects, components and transforms. No rendering, no sound, no real physics; Host.cs runs
 * the scenes and the frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Destruction is seen only through the bool test here. The engine overloads ==, but here a
	/// destroyed object still compares unequal to null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in the engine, a destroyed object tests false.
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static Object Instantiate(Object original)
		{
			return Host.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		/// <summary>
		/// Destruction happens at once here, OnDestroy included. The engine delays it until after
		/// the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Host.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.Objects)
				if (go.isActive)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool isActive = true;
		internal bool kept;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.Register(this);
		}

		public bool active
		{
			get { return isActive; }
			set { Host.SetActive(this, value); }
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Host.AddComponent(this, typeof(T));
		}

		public Component AddComponent(string className)
		{
			return Host.AddComponent(this, typeof(Object).Assembly.GetType("UnityEngine." + className) ?? typeof(Object).Assembly.GetType(className));
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (go.isActive)
				foreach (Component c in go.components)
					if (c is T)
						found.Add((T)c);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}

		/// <summary>
		/// A message that no component handles is skipped without a word here. By default the
		/// engine requires a receiver and logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Host.Call(c, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Objects)
				if (go.isActive && go.name == name)
					return go;
			return null;
		}

		/// <summary>
		/// A tag that no object carries, whether defined or not, gives null here. The engine throws
		/// for a tag that is not defined in its tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.Objects)
				if (go.isActive && go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool enableSent;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				Host.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Host.Schedule(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Rotations are kept, not applied to positions.
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Only direct children are searched here, by exact name. The engine also takes a path with
		/// slashes down through descendants.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Translate(Vector3 translation)
		{
			position += translation;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}
}
