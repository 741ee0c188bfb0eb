/*
 * Stand-in for the Unity engine, not the engine: its host side. It keeps the scenes in build order
 * and the objects made, sends the scripts their messages by name as the engine does, and runs one
 * frame at a time at a fixed 60 frames a second. The program that plays the engine's part
 * (example/) and the tests drive it through the public members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public int frame;
			public double due;
			public AsyncOperation load;
		}

		static readonly List<string> sceneNames = new List<string>();
		static readonly List<Action> builders = new List<Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool building;
		static int pendingLevel = -1;
		static int loadFrame;
		static AsyncOperation pendingLoad;

		internal static string clickedLabel;
		internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static List<string> guiPass = new List<string>();
		internal static int guiFields;

		/// <summary>
		/// The texts that the last OnGUI pass drew: buttons in brackets, text fields as "#n text".
		/// </summary>
		public static List<string> GuiTexts { get; private set; } = new List<string>();
		public static bool Quitting { get; private set; }

		/// <summary>
		/// The objects of the loaded scenes, inactive ones too; prefabs are left out.
		/// </summary>
		public static IEnumerable<GameObject> Objects
		{
			get
			{
				foreach (GameObject go in objects)
					if (Live(go))
						yield return go;
			}
		}

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			builders.Add(build);
		}

		public static int SceneCount { get { return sceneNames.Count; } }

		public static string SceneName(int index)
		{
			return sceneNames[index];
		}

		internal static int IndexOf(string name)
		{
			return sceneNames.IndexOf(name);
		}

		/// <summary>
		/// Marks an object that a scene makes as a prefab: it and its children are never live, only
		/// their copies are.
		/// </summary>
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
		}

		public static void Load(string name)
		{
			Load(IndexOf(name));
		}

		/// <summary>
		/// Ends the objects of the current scene but those kept by DontDestroyOnLoad, builds the
		/// scene, then awakes what it made in the order it made them.
		/// </summary>
		public static void Load(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept)
					End(go);
			Application.loadedLevel = index;
			Console.WriteLine("Scene loaded: " + sceneNames[index]);
			int first = objects.Count;
			building = true;
			builders[index]();
			building = false;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.isActive && Live(go))
					foreach (Component c in go.components.ToArray())
						Activate(c);
		}

		internal static void LoadLater(int index, AsyncOperation operation)
		{
			pendingLevel = index;
			pendingLoad = operation;
			// A load in the background takes a second.
			loadFrame = Time.frameCount + (operation == null ? 0 : 60);
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.isActive && Live(go))
					foreach (Component c in go.components)
						if (c is MonoBehaviour && c.awoken && ((MonoBehaviour)c).enabled)
							live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour m in live)
				if (!m.started && Running(m))
				{
					m.started = true;
					Call(m, "Start");
				}
			if (Time.timeScale > 0)
			{
				Send(live, "FixedUpdate");
				Triggers();
			}
			Send(live, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || Time.frameCount < r.frame || Time.now < r.due - 1e-6 || (r.load != null && !r.load.isDone))
					continue;
				if (r.method == null)
				{
					Step(r);
					continue;
				}
				routines.Remove(r);
				Call(r.owner, r.method);
			}
			Send(live, "LateUpdate");
			guiPass = new List<string>();
			guiFields = 0;
			Send(live, "OnGUI");
			GuiTexts = guiPass;
			clickedLabel = null;
			typed.Clear();
			Input.down = false;
			Input.keys.Clear();
			if (pendingLevel >= 0 && Time.frameCount >= loadFrame)
			{
				int level = pendingLevel;
				AsyncOperation operation = pendingLoad;
				pendingLevel = -1;
				Load(level);
				if (operation != null)
					operation.isDone = true;
			}
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds * 60) && !Quitting; i++)
				Frame();
		}

		public static void Mouse(bool pressed, float x)
		{
			Input.down |= pressed && !Input.held;
			Input.held = pressed;
			Input.mousePosition = new Vector3(x, 0, 0);
		}

		public static void Press(KeyCode key)
		{
			Input.keys.Add(key);
		}

		/// <summary>
		/// The next OnGUI pass returns true from the button of that label.
		/// </summary>
		public static void ClickGui(string label)
		{
			clickedLabel = label;
		}

		/// <summary>
		/// The next OnGUI pass returns the text from its text field of that number.
		/// </summary>
		public static void Type(int field, string text)
		{
			typed[field] = text;
		}

		/// <summary>
		/// The device the game runs on, until the next Reset.
		/// </summary>
		public static void Device(RuntimePlatform platform)
		{
			Application.platform = platform;
		}

		/// <summary>
		/// The application is suspended, as when the player switches away from it.
		/// </summary>
		public static void Suspend()
		{
			Broadcast("OnApplicationPause", true);
		}

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			Quitting = true;
		}

		/// <summary>
		/// Ends every object, kept ones too, and starts the clock again: a new run of the program.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				End(go);
			routines.Clear();
			touching.Clear();
			pendingLevel = -1;
			Quitting = false;
			Application.platform = RuntimePlatform.Android;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Time.now = 0;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		static bool Live(GameObject go)
		{
			return !go.destroyed && !go.transform.root.gameObject.prefab;
		}

		static bool Running(MonoBehaviour m)
		{
			return !m.destroyed && m.enabled && m.gameObject.isActive && Live(m.gameObject);
		}

		static void Send(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour m in live)
				if (Running(m))
					Call(m, message);
		}

		static void Broadcast(string message, object value)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.isActive && Live(go))
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && c.awoken)
							Call(c, message, value);
		}

		static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.enableSent && !c.destroyed && c.gameObject.isActive)
			{
				c.enableSent = true;
				Call(c, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			if (c.enableSent)
			{
				c.enableSent = false;
				Call(c, "OnDisable");
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.isActive == value)
				return;
			go.isActive = value;
			if (building || !Live(go))
				return;
			// An object that goes inactive leaves the physics and stops its coroutines.
			if (!value)
			{
				routines.RemoveAll(r => r.method == null && r.owner.gameObject == go);
				touching.RemoveWhere(pair => pair.Item1.gameObject == go || pair.Item2.gameObject == go);
			}
			foreach (Component c in go.components.ToArray())
				if (value)
					Activate(c);
				else
					Deactivate(c);
		}

		internal static void Refresh(Behaviour b)
		{
			if (!b.awoken || b.destroyed || !b.gameObject.isActive || !Live(b.gameObject))
				return;
			if (b.enabled)
				Activate(b);
			else
				Deactivate(b);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			Defaults(c);
			if (!building && go.isActive && Live(go))
				Activate(c);
			return c;
		}

		// As the engine's editor does: public arrays start empty, public serializable classes new.
		static void Defaults(object target)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(target) != null)
					continue;
				if (t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(System.Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					Defaults(value);
					f.SetValue(target, value);
				}
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = Copy(source, null, map, made);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
								f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if (!building)
				foreach (GameObject go in made)
					if (go.isActive)
						foreach (Component c in go.components.ToArray())
							Activate(c);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isActive = source.isActive;
			copy.transform.parent = parent;
			map[source] = copy;
			made.Add(copy);
			foreach (Component c in source.components)
				map[c] = c is Transform ? copy.transform : AddComponent(copy, c.GetType());
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, map, made);
			return copy;
		}

		// References inside the copied hierarchy point at the copies; arrays are copied.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
				return mapped;
			Array array = value as Array;
			if (array == null)
				return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
				array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}

		internal static void Destroy(Object obj)
		{
			if (!obj)
				return;
			Component c = obj as Component;
			if (c != null)
			{
				c.gameObject.components.Remove(c);
				End(c);
				return;
			}
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			End(go);
		}

		static void End(GameObject go)
		{
			if (go.destroyed)
				return;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components.ToArray())
				End(c);
		}

		static void End(Component c)
		{
			c.destroyed = true;
			Deactivate(c);
			if (c.awoken)
				Call(c, "OnDestroy");
			routines.RemoveAll(r => r.owner == c);
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay)
		{
			routines.Add(new Routine { owner = owner, method = method, frame = Time.frameCount + 1, due = Time.now + delay });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		// Its coroutines stop; what it has invoked stays, as in the engine.
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner && r.method == null);
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			object wait = r.body.Current;
			r.frame = Time.frameCount + 1;
			r.due = Time.now + (wait is WaitForSeconds ? ((WaitForSeconds)wait).seconds : 0);
			r.load = wait as AsyncOperation;
		}

		// Each fixed step: two enabled colliders that start to overlap, one of them a trigger.
		static void Triggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.isActive && Live(go))
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled)
							colliders.Add((Collider)c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || a.transform.root == b.transform.root || !a.bounds.Intersects(b.bounds))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						entered.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				if (!a.destroyed && a.gameObject.isActive)
					a.SendMessage("OnTriggerEnter", b);
				if (!b.destroyed && b.gameObject.isActive)
					b.SendMessage("OnTriggerEnter", a);
			}
		}

		/// <summary>
		/// Calls a method by name whatever its access, with the value if it takes one; an
		/// exception is printed, as the engine's console does, and play goes on.
		/// </summary>
		internal static void Call(object target, string name, object value = null)
		{
			MethodInfo method;
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = method;
			}
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator)
					StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + e.StackTrace.Split('\n')[0].Trim() + ")");
		}
	}
}
