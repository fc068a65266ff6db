// Stand-in for UnityEngine.GameObject (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>(4);
		private readonly Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool activeCached = true;   // active in hierarchy (activeSelf of it and all parents)
		internal bool inScene;               // under a scene root (detached prefabs are not)
		internal bool isSceneRoot;
		internal bool dontDestroyOnLoad;
		private int m_Layer;
		private string m_Tag = "Untagged";

		public GameObject() : this("New Game Object", true)
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		// inSceneRoot false: a detached root (prefab), see Engine.NewPrefab.
		internal GameObject(string name, bool inSceneRoot)
		{
			SetObjectName(name);
			m_Transform = new Transform(this);
			components.Add(m_Transform);
			if (inSceneRoot)
			{
				Scene.AddRoot(this);
				inScene = true;
			}
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return activeCached && !destroyed; } }

		public int layer
		{
			get { return m_Layer; }
			set { m_Layer = value; }
		}

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value ?? "Untagged"; }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || destroyed)
			{
				return;
			}
			m_ActiveSelf = value;
			Scene.RefreshTree(this);
		}

		public T GetComponent<T>()
		{
			List<Component> comps = components;
			for (int i = 0; i < comps.Count; i++)
			{
				if (comps[i] is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		// By class name (the class or any base class of the component).
		public Component GetComponent(string type)
		{
			for (int i = 0; i < components.Count; i++)
			{
				for (Type t = components[i].GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					if (t.Name == type || t.FullName == type)
					{
						return components[i];
					}
				}
			}
			return null;
		}

		// Itself and its children, depth first, only objects active in the hierarchy.
		public T GetComponentInChildren<T>()
		{
			GameObject holder = Scene.Walk(this, true, go => go.GetComponent<T>() != null);
			return (object)holder != null ? holder.GetComponent<T>() : default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// On an object active in the scene, Awake and OnEnable run at once (Start before its first Update).
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: " + componentType + " is not a component type that can be added.");
				return null;
			}
			if (componentType == typeof(Transform))
			{
				return m_Transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && inScene && activeCached)
			{
				Scene.SyncBehaviour(mb);
			}
			return c;
		}

		// An active scene object by name, any depth.
		public static GameObject Find(string name)
		{
			return Scene.Walk(true, go => go.name == name);
		}
	}
}
