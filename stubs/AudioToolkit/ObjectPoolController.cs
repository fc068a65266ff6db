// Stand-in for Audio Toolkit's ObjectPoolController (Audio Toolkit add-on): preloads one instance per prefab.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolController
{
	private static readonly Dictionary<GameObject, GameObject> preloaded = new Dictionary<GameObject, GameObject>();

	static ObjectPoolController()
	{
		Engine.OnReset += () => preloaded.Clear();
	}

	// Makes an inactive instance of the prefab once, so later uses don't have to; again does nothing.
	public static void Preload(GameObject prefab)
	{
		if (!prefab)
		{
			Debug.LogWarning("ObjectPoolController.Preload: no prefab");
			return;
		}
		GameObject existing;
		if (preloaded.TryGetValue(prefab, out existing) && existing)
		{
			return;
		}
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(prefab);
		instance.SetActive(false);
		preloaded[prefab] = instance;
	}
}
