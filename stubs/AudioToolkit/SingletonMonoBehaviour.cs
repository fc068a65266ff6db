// Stand-in for Audio Toolkit's SingletonMonoBehaviour<T> (Audio Toolkit add-on): the one live instance of T.
using System;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	static SingletonMonoBehaviour()
	{
		Engine.OnReset += () => instance = null;
	}

	// The instance that woke first; looked up in the scene when none has woken yet (null if there is none).
	public static T Instance
	{
		get
		{
			if (!instance)
			{
				UnityEngine.Object[] found = FindObjectsOfType(typeof(T));
				instance = found.Length > 0 ? (T)found[0] : null;
			}
			return instance;
		}
	}

	protected virtual void Awake()
	{
		if (!instance)
		{
			instance = (T)(MonoBehaviour)this;
		}
	}
}
