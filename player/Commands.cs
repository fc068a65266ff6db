using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using BunnyBonker;

/// <summary>
/// A person's commands, one a line: wait SECONDS, click NAME, tap KIND, slide VALUE, screen, show NAME,
/// gizmos, quit. An unknown command or name says so and goes on.
/// </summary>
internal static class Commands
{
	/// <summary>
	/// The least real time a game second takes (0: unpaced, as the tests drive it). In Unity a game
	/// second is a real one, so the game's worker threads (ScoreManager's loader and saver) finish
	/// long before a person can press on; the player keeps frames from running far ahead of them.
	/// </summary>
	internal static double RealSecondsPerGameSecond;

	internal static void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!Execute(line))
				break;
		}
	}

	/// <summary>Runs one command; false once the person quits.</summary>
	internal static bool Execute(string line)
	{
		string[] parts = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "wait":
			case "slide":
				float number;
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					Console.WriteLine(parts[0] + " needs a number");
				else if (parts[0] == "wait")
					Wait(number);
				else
					Slide(number);
				break;
			case "click":
				Click(arg);
				break;
			case "tap":
				Tap(arg);
				break;
			case "screen":
				Screen();
				break;
			case "show":
				Show(arg);
				break;
			case "gizmos":
				Engine.DrawGizmos();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("Unknown command: " + parts[0]);
				break;
		}
		return true;
	}

	/// <summary>Runs the frames of that many seconds, at most as far ahead of real time as the pace allows.</summary>
	static void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds * 60.0);
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 1; i <= frames; i++)
		{
			Engine.Step(1);
			double ahead = i / 60.0 * RealSecondsPerGameSecond - clock.Elapsed.TotalSeconds;
			if (ahead > 0.005)
				Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
	}

	/// <summary>Presses the active UI item on the active object of that name.</summary>
	internal static bool Click(string name)
	{
		GameObject go = GameObject.Find(name);
		tk2dUIItem item = go == null ? null : go.GetComponent<tk2dUIItem>();
		if (item == null || !item.Press())
		{
			Console.WriteLine("Nothing to click: " + name);
			return false;
		}
		// The finger touches the item's screen position (the screen shows the world 1:1 from its lower-left corner).
		FingerGestures.Tap(item.transform.position);
		Engine.Step(1);
		return true;
	}

	/// <summary>
	/// Presses the hit zone of the oldest live spawned object of that class (or, for scenery, the
	/// first one in the scene): the first active UI item among its fields, else in its children;
	/// one that a finger at its point does not reach first is passed over.
	/// </summary>
	internal static bool Tap(string kind)
	{
		IEnumerable<Component> candidates = Spawner.GetSpawned().ToArray().Cast<Component>()
			.Concat(UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<Component>());
		foreach (Component c in candidates)
		{
			if (c == null || !c.gameObject.activeInHierarchy || !IsKind(c.GetType(), kind))
				continue;
			tk2dUIItem item = HitZone(c);
			if (item != null && Reached(item) && item.Press())
			{
				FingerGestures.Tap(item.transform.position);
				Engine.Step(1);
				return true;
			}
		}
		Console.WriteLine("Nothing to tap: " + kind);
		return false;
	}

	static bool IsKind(Type type, string kind)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			if (string.Equals(type.Name, kind, StringComparison.OrdinalIgnoreCase))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when a finger at the item's point reaches it first: no other active item whose touch zone
	/// (its collider) holds that point lies in front of it (lower z is nearer), as the pause menu's
	/// background lies over the game and a rocket's load zone over its rider.
	/// </summary>
	static bool Reached(tk2dUIItem item)
	{
		Vector3 p = item.transform.position;
		foreach (tk2dUIItem other in UnityEngine.Object.FindObjectsOfType(typeof(tk2dUIItem)))
		{
			Collider zone = other.GetComponent<Collider>();
			if (other == item || !other.enabled || zone == null)
				continue;
			Bounds b = zone.bounds;
			if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && b.min.z < Front(item))
				return false;
		}
		return true;
	}

	static float Front(tk2dUIItem item)
	{
		Collider zone = item.GetComponent<Collider>();
		return zone == null ? item.transform.position.z : zone.bounds.min.z;
	}

	/// <summary>A finger drags the OnGUI slider on screen to the value (the slider holds it to its ends).</summary>
	static void Slide(float value)
	{
		GUILayout.nextSliderValue = value;
		Engine.Step(1);
		if (GUILayout.nextSliderValue.HasValue)
		{
			GUILayout.nextSliderValue = null;
			Console.WriteLine("No slider on screen");
		}
	}

	static tk2dUIItem HitZone(Component c)
	{
		foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			tk2dUIItem item = field.FieldType == typeof(tk2dUIItem) ? (tk2dUIItem)field.GetValue(c) : null;
			if (item != null && item.gameObject.activeInHierarchy)
				return item;
		}
		return c.GetComponentInChildren<tk2dUIItem>();
	}

	/// <summary>
	/// Prints the texts a player would read: active, not empty, on the screen; tk2d's inline colour
	/// codes (^0 to ^9) pick a colour and are not read.
	/// </summary>
	internal static void Screen()
	{
		Rect extents = Startup.ScreenExtents;
		var texts = UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)).Cast<tk2dTextMesh>()
			.Where(t => !string.IsNullOrEmpty(t.text))
			.Where(t => OnScreen(t.transform.position, extents))
			.OrderByDescending(t => Mathf.RoundToInt(t.transform.position.y)).ThenBy(t => t.transform.position.x);
		Console.WriteLine("-- screen --");
		foreach (tk2dTextMesh t in texts)
			Console.WriteLine("  " + Regex.Replace(t.text, @"\^[0-9]", "").Replace("\n", " / ") + "   [" + t.gameObject.name + "]");
	}

	static bool OnScreen(Vector3 p, Rect extents)
	{
		return p.x >= extents.xMin - 1 && p.x <= extents.xMax + 1
			&& p.y >= Mathf.Min(extents.yMin, extents.yMax) - 1 && p.y <= Mathf.Max(extents.yMin, extents.yMax) + 1;
	}

	/// <summary>
	/// The object's world position, scale, rotation, active flag, sprite, color and text; a clip region
	/// its material carries.
	/// </summary>
	internal static void Show(string name)
	{
		GameObject go = Engine.FindAny(name);
		if (go == null)
		{
			Console.WriteLine("No object named: " + name);
			return;
		}
		Transform t = go.transform;
		string line = name + ": position " + t.position + " scale " + t.localScale + " rotation " + t.eulerAngles
			+ " active " + go.activeInHierarchy;
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		if (sprite != null)
			line += " sprite " + (sprite.CurrentSprite == null ? "none" : sprite.CurrentSprite.name) + " color " + sprite.color;
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		if (text != null)
			line += " text \"" + text.text + "\"";
		// Scenery: a sliced sprite's size, a plain mesh's material colour and text, kept through loads.
		if (sprite is tk2dSlicedSprite)
			line += " size " + ((tk2dSlicedSprite)sprite).dimensions;
		Renderer renderer = go.GetComponent<Renderer>();
		if (sprite == null && renderer != null)
			line += " material color " + renderer.sharedMaterial.color;
		Vector4 clip = renderer == null ? Vector4.zero : renderer.sharedMaterial.GetVector("_ClipRegion");
		if (clip != Vector4.zero)
			line += " clip (" + string.Join(", ", new[] { clip.x, clip.y, clip.z, clip.w }
				.Select(v => v.ToString("0.#####;-0.#####;0", CultureInfo.InvariantCulture))) + ")";
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null)
			line += " text \"" + mesh.text + "\"";
		if (go.dontDestroyOnLoad)
			line += " kept on load";
		Console.WriteLine(line);
	}
}
