// Not Unity API: the part of the Unity player that hosts the scripts. It keeps the scene's objects,
// sends the messages by name, runs the frame loop, Invoke calls, coroutines, delayed destroys, trigger
// events and level loads. The host (the player, or a test) registers scene builders, makes prefabs,
// feeds Input and calls frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FRAME_TIME = 1f / 30;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<string> sceneOrder = new List<string>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static string levelToLoad;

		/// <summary>Where every log, sound, scene and leaderboard line goes.</summary>
		public static Action<string> output = Console.WriteLine;
		/// <summary>Exceptions thrown by messages and Invoke calls, as they were logged.</summary>
		public static readonly List<string> errors = new List<string>();
		/// <summary>What Gizmos and GUI.Box drew since the host last cleared them.</summary>
		public static readonly List<string> drawn = new List<string>();
		public static readonly List<string> labels = new List<string>();
		public static bool quit;

		private class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		private class Coroutine
		{
			public Component owner;
			public IEnumerator routine;
			public int frame;
		}

		public static void write(string line) { output(line); }

		/// <summary>Forgets every object, scene and timer: a fresh player. PlayerPrefs stay, as on a phone.</summary>
		public static void reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			invocations.Clear();
			coroutines.Clear();
			destroys.Clear();
			touching.Clear();
			errors.Clear();
			drawn.Clear();
			labels.Clear();
			levelToLoad = null;
			quit = false;
			Application.loadedLevelName = "";
			Time.reset();
			Input.reset();
		}

		public static void addScene(string name, Action builder)
		{
			scenes[name] = builder;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}

		/// <summary>An object outside the scene: never awake, updated, found or destroyed by a load.</summary>
		public static GameObject prefab(string name) { return new GameObject(name, true); }

		internal static List<GameObject> activeObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.active) found.Add(go);
			return found;
		}

		/// <summary>The scene's objects, inactive ones too.</summary>
		public static List<GameObject> sceneObjects() { return new List<GameObject>(objects); }

		// ---- messages ----

		private static MethodInfo findMethod(Type type, string name, int maxArgs)
		{
			string key = type.FullName + ":" + name + ":" + maxArgs;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; null != t && typeof(MonoBehaviour) != t && typeof(Component) != t; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= maxArgs)
					{
						found = m;
						break;
					}
				if (null != found) break;
			}
			methods[key] = found;
			return found;
		}

		internal static bool alive(Component c) { return !c.destroyed && !c.gameObject.destroyed && c.gameObject.active; }

		/// <summary>Sends a message to one component, as Unity does: a thrown exception is logged and play goes on.</summary>
		public static object send(Component c, string message, params object[] args)
		{
			MethodInfo m = findMethod(c.GetType(), message, args.Length);
			if (null == m) return null;
			object[] given = new object[m.GetParameters().Length];
			Array.Copy(args, given, given.Length);
			try
			{
				return m.Invoke(c, given);
			}
			catch (TargetInvocationException e)
			{
				logError(e.InnerException);
			}
			return null;
		}

		public static void sendToAll(string message, params object[] args)
		{
			foreach (GameObject go in activeObjects())
				foreach (Component c in go.components.ToArray())
					if (alive(c)) send(c, message, args);
		}

		private static void logError(Exception e)
		{
			string line = "exception: " + e;
			errors.Add(line);
			write(line);
		}

		internal static void awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is AudioSource && ((AudioSource)c).playOnAwake && null != ((AudioSource)c).clip) ((AudioSource)c).Play();
			send(c, "Awake");
			if (alive(c)) send(c, "OnEnable");
		}

		/// <summary>Awake the first time an object is active, then OnEnable on each activation.</summary>
		internal static void awake(List<GameObject> objs)
		{
			foreach (GameObject go in objs)
			{
				if (go.prefab) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!alive(c)) continue;
					if (!c.awoken) awake(c);
					else send(c, "OnEnable");
				}
			}
		}

		// ---- timers, coroutines, destroys ----

		internal static void invoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, repeat = repeat });
		}

		internal static void cancelInvoke(MonoBehaviour target, string method)
		{
			invocations.RemoveAll(i => i.target == (object)target && i.method == method);
		}

		internal static void destroyLater(Object obj, float when)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, when));
		}

		/// <summary>
		/// Destroying sends neither OnDisable nor OnDestroy to the components here, unlike Unity,
		/// which sends both before the object goes.
		/// </summary>
		private static void destroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (null == go)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject child in go.hierarchy())
			{
				child.destroyed = true;
				foreach (Component c in child.components) c.destroyed = true;
				objects.Remove(child);
			}
			go.transform.parent = null;
		}

		// ---- cloning ----

		internal static GameObject cloneTree(GameObject source, Transform parent, Dictionary<object, object> clones)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				copy.attach(cc);
				clones[c] = cc;
			}
			foreach (Transform child in source.transform.children) cloneTree(child.gameObject, copy.transform, clones);
			return copy;
		}

		/// <summary>Copies every public field of the cloned components, as Unity's serializer would.</summary>
		internal static void copyFields(Dictionary<object, object> clones)
		{
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(clones))
				if (pair.Key is Component && !(pair.Key is Transform))
					copyPublicFields(pair.Key, pair.Value, clones);
		}

		private static void copyPublicFields(object from, object to, Dictionary<object, object> clones)
		{
			// Only public fields are copied here; Unity's serializer also copies private fields
			// marked SerializeField.
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(to, copyValue(f.GetValue(from), clones));
		}

		private static object copyValue(object value, Dictionary<object, object> clones)
		{
			if (null == value) return null;
			object copy;
			if (value is Object) return clones.TryGetValue(value, out copy) ? copy : value;
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array from = (Array)value;
				Array to = Array.CreateInstance(t.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) to.SetValue(copyValue(from.GetValue(i), clones), i);
				return to;
			}
			if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false) || value is string) return value;
			copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			copyPublicFields(value, copy, clones);
			return copy;
		}

		// ---- physics ----

		private static List<Collider> colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in activeObjects())
				foreach (Component c in go.components)
					if (c is Collider) found.Add((Collider)c);
			return found;
		}

		internal static List<RaycastHit> raycast(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in colliders())
			{
				if (2 == c.gameObject.layer) continue;
				Bounds b = c.bounds;
				if (c.containsXY(ray.origin) && b.max.z >= ray.origin.z)
					hits.Add(new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, b.min.z), distance = b.min.z - ray.origin.z });
			}
			return hits;
		}

		private static void triggers()
		{
			List<Collider> all = colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any overlapping pair with a trigger counts here, while Unity sends trigger
					// messages only when one of the two objects also has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.overlaps(b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
				if (!touching.Contains(p)) triggerMessage("OnTriggerEnter", p);
			foreach (KeyValuePair<Collider, Collider> p in touching)
				if (!now.Contains(p) && p.Key && p.Value && p.Key.gameObject.active && p.Value.gameObject.active) triggerMessage("OnTriggerExit", p);
			touching.Clear();
			touching.UnionWith(now);
		}

		private static void triggerMessage(string message, KeyValuePair<Collider, Collider> p)
		{
			foreach (Component c in p.Key.gameObject.components.ToArray()) if (alive(c)) send(c, message, p.Value);
			foreach (Component c in p.Value.gameObject.components.ToArray()) if (alive(c)) send(c, message, p.Key);
		}

		// ---- levels and frames ----

		internal static void loadLevel(string name) { levelToLoad = name; }

		private static void performLoad(string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				GameObject root = go;
				while (null != root.transform.parent) root = root.transform.parent.gameObject;
				if (!root.kept) destroyNow(go);
			}
			invocations.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			int first = objects.Count;
			building = true;
			try
			{
				builder();
			}
			finally
			{
				building = false;
			}
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			write("scene: " + name);
			List<GameObject> created = objects.GetRange(first, objects.Count - first);
			awake(created.FindAll(go => go.active));
			sendToAll("OnLevelWasLoaded", Application.loadedLevel);
		}

		/// <summary>Loads the first scene at once, as the player does when it starts.</summary>
		public static void start(string name) { performLoad(name); }

		public static void frame()
		{
			Time.advance(FRAME_TIME);
			List<Component> comps = new List<Component>();
			foreach (GameObject go in activeObjects()) comps.AddRange(go.components);
			foreach (Component c in comps)
				if (c.awoken && !c.started && alive(c))
				{
					c.started = true;
					IEnumerator routine = send(c, "Start") as IEnumerator;
					if (null != routine) resume(new Coroutine { owner = c, routine = routine });
				}
			triggers();
			foreach (Component c in comps) if (c.started && alive(c)) send(c, "Update");
			runInvocations();
			runCoroutines();
			foreach (Component c in comps) if (c.started && alive(c)) send(c, "LateUpdate");
			foreach (Component c in comps) if (c is AudioSource && ((AudioSource)c).isPlaying) ((AudioSource)c).time += FRAME_TIME;
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					destroyNow(d.Key);
				}
			Input.clear();
			if (null != levelToLoad)
			{
				string name = levelToLoad;
				levelToLoad = null;
				performLoad(name);
			}
		}

		public static void frames(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += FRAME_TIME) frame();
		}

		private static void runInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (i.due > Time.time || !invocations.Contains(i)) continue;
				if (i.repeat < 0) invocations.Remove(i);
				else i.due += Math.Max(i.repeat, FRAME_TIME);
				if (i.target.destroyed) invocations.Remove(i);
				else if (alive(i.target))
				{
					MethodInfo m = findMethod(i.target.GetType(), i.method, 0);
					if (null == m) Debug.Log("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
					else send(i.target, i.method);
				}
			}
		}

		// A coroutine runs at once up to its first yield, then resumes once a frame after Update.
		private static void resume(Coroutine c)
		{
			coroutines.Remove(c);
			c.frame = Time.frameCount;
			try
			{
				// The value the routine yields is never read, so every yield waits exactly one
				// frame here, unlike Unity, where a yielded WaitForSeconds waits out its time.
				if (c.routine.MoveNext()) coroutines.Add(c);
			}
			catch (Exception e)
			{
				logError(e);
			}
		}

		private static void runCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.frame != Time.frameCount && alive(c.owner)) resume(c);
		}
	}
}
