// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public Transform transform { get { return m_GameObject.transform; } }
		public GameObject gameObject { get { return m_GameObject; } }

		public string tag
		{
			get { return m_GameObject.tag; }
		}

		public Rigidbody rigidbody { get { return m_GameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return m_GameObject.GetComponent<Collider>(); } }
		public Renderer renderer { get { return m_GameObject.GetComponent<Renderer>(); } }

		internal override string GetObjectName()
		{
			return (object)m_GameObject != null ? m_GameObject.name : base.GetObjectName();
		}

		internal override void SetObjectName(string value)
		{
			if ((object)m_GameObject != null)
			{
				m_GameObject.name = value;
			}
			else
			{
				base.SetObjectName(value);
			}
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		// Engine-held state Unity serializes (copied by Instantiate besides the public/[SerializeField] fields).
		internal virtual void CopyEngineState(Component source)
		{
		}
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null && (object)m_GameObject != null)
				{
					Scene.SyncBehaviour(mb);
				}
			}
		}

		internal override void CopyEngineState(Component source)
		{
			m_Enabled = ((Behaviour)source).m_Enabled;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal MessageTable messages;
		internal bool awoken;          // Awake has run
		internal bool isOn;            // OnEnable has run and OnDisable has not (enabled, active, in the scene)
		internal bool started;
		internal bool startQueued;
		internal bool destroyCalled;
		internal int listBits;         // which run lists hold it
		internal Action updateCall, lateUpdateCall, fixedUpdateCall, guiCall;
		internal List<Coroutine> coroutines;

		// Runs to the first yield at once; fails (null) when the object is not active in the scene, like Unity.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if ((object)m_GameObject == null || destroyed || !m_GameObject.inScene || !m_GameObject.activeCached)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine);
		}

		// Stops this behaviour's coroutines started from the iterator method of that name.
		public void StopCoroutine(string methodName)
		{
			if (coroutines == null)
			{
				return;
			}
			Coroutine[] snapshot = coroutines.ToArray();
			for (int i = 0; i < snapshot.Length; i++)
			{
				if (snapshot[i].methodName == methodName)
				{
					Coroutines.Stop(snapshot[i]);
				}
			}
		}
	}
}
