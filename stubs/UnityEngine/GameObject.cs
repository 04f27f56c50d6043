// Stand-in for UnityEngine.GameObject, with Unity 3's per-object `active` flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool prefab;
		internal bool kept;
		private bool activeSelf = true;
		private readonly Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			ownTransform = new Transform();
			attach(ownTransform);
			if (!prefab) Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }

		public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

		public bool active
		{
			get { return activeSelf; }
			set { setActive(new List<GameObject> { this }, value); }
		}

		public void SetActiveRecursively(bool state) { setActive(hierarchy(), state); }

		// All flags change first, then the newly active objects get Awake and OnEnable, unless a message
		// turned them off again meanwhile.
		private static void setActive(List<GameObject> objs, bool state)
		{
			// Turning objects off sends no OnDisable here, unlike Unity, which sends it to each
			// component of an object that gets deactivated.
			List<GameObject> woken = new List<GameObject>();
			foreach (GameObject go in objs)
			{
				if (state && !go.activeSelf) woken.Add(go);
				go.activeSelf = state;
			}
			Engine.awake(woken);
		}

		internal List<GameObject> hierarchy()
		{
			List<GameObject> all = new List<GameObject> { this };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform child in all[i].transform.children) all.Add(child.gameObject);
			return all;
		}

		internal void attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in hierarchy())
				if (includeInactive || go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			attach(c);
			if (!prefab && !Engine.building && active) Engine.awake(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.activeObjects())
				if (go.name == name) return go;
			return null;
		}
	}
}
