using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test the game as a new process would see it: the engine emptied, the game's static
/// state back to its first values, Random seeded and saves in a new temporary folder.
/// </summary>
internal static class Fresh
{
	static Dictionary<FieldInfo, object> firstValues;

	internal static string Reset(int seed = 1)
	{
		Engine.Reset();
		RestoreStatics();
		UnityEngine.Random.InitState(seed);
		string folder = Path.Combine(Path.GetTempPath(), "es2-tests", Guid.NewGuid().ToString("N"));
		ES2.Folder = folder;
		return folder;
	}

	/// <summary>Starts the game through the player, as `dotnet run --project player` does.</summary>
	internal static void StartPlayer(int seed = 1, string saveFolder = null)
	{
		Reset(seed);
		if (saveFolder != null)
			ES2.Folder = saveFolder;
		Startup.Start(seed);
	}

	static void RestoreStatics()
	{
		Assembly game = typeof(GameLoop).Assembly;
		if (firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Type type in game.GetTypes())
			{
				if (type.IsGenericTypeDefinition)
					continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
						firstValues[field] = field.GetValue(null);
				}
			}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> first in firstValues)
			first.Key.SetValue(null, Renew(first.Value));
	}

	static object Renew(object value)
	{
		if (value is Array array)
			return Array.CreateInstance(array.GetType().GetElementType(), array.Length);
		if (value is IList || value is IDictionary)
			return Activator.CreateInstance(value.GetType());
		return value;
	}
}
