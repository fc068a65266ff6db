// Stand-in for ES2 (Easy Save 2): values saved per "file?tag=name" as JSON, one file per file name under Folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES2
{
	private static readonly object fileLock = new object();
	private static string folder;

	// Where the save files go: ES2_FOLDER if set, else "es2" in the user's local application data. Tests set a temporary one.
	public static string Folder
	{
		get
		{
			lock (fileLock)
			{
				if (folder == null)
				{
					folder = DefaultFolder();
				}
				return folder;
			}
		}
		set
		{
			lock (fileLock)
			{
				folder = value;
			}
		}
	}

	public static bool Exists(string identifier)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		lock (fileLock)
		{
			return ReadFile(file).ContainsKey(tag);
		}
	}

	// Throws when nothing is saved under the identifier.
	public static T Load<T>(string identifier)
	{
		return JsonSerializer.Deserialize<T>(Read(identifier, true).Value.GetRawText());
	}

	// Null when nothing is saved under the identifier (its callers test for null; they run on worker threads).
	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
	{
		JsonElement? value = Read(identifier, false);
		return value == null ? null : JsonSerializer.Deserialize<Dictionary<TKey, TValue>>(value.Value.GetRawText());
	}

	// Writes the value under its tag, keeping the file's other tags.
	public static void Save<T>(T param, string identifier)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		JsonElement value = JsonSerializer.SerializeToElement(param);
		lock (fileLock)
		{
			Dictionary<string, JsonElement> tags = ReadFile(file);
			tags[tag] = value;
			string path = PathOf(file);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			string temp = path + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(tags, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(temp, path, true);
		}
	}

	private static JsonElement? Read(string identifier, bool throwIfMissing)
	{
		string file, tag;
		Parse(identifier, out file, out tag);
		JsonElement value;
		lock (fileLock)
		{
			if (ReadFile(file).TryGetValue(tag, out value))
			{
				return value;
			}
		}
		if (throwIfMissing)
		{
			throw new KeyNotFoundException("ES2: nothing saved at '" + identifier + "' (file " + PathOf(file) + ")");
		}
		return null;
	}

	// "file?tag=name" names a tag in a file; a plain "name" is a tag in the file "default".
	private static void Parse(string identifier, out string file, out string tag)
	{
		if (string.IsNullOrEmpty(identifier))
		{
			throw new ArgumentException("ES2: empty identifier");
		}
		int q = identifier.IndexOf('?');
		if (q < 0)
		{
			file = "default";
			tag = identifier;
			return;
		}
		file = identifier.Substring(0, q);
		tag = null;
		foreach (string part in identifier.Substring(q + 1).Split('&'))
		{
			if (part.StartsWith("tag=", StringComparison.Ordinal))
			{
				tag = part.Substring(4);
			}
		}
		if (file.Length == 0 || string.IsNullOrEmpty(tag))
		{
			throw new ArgumentException("ES2: identifier '" + identifier + "' needs a file and a tag");
		}
	}

	// Read afresh each time, so what another run saved is seen. Call under fileLock.
	private static Dictionary<string, JsonElement> ReadFile(string file)
	{
		string path = PathOf(file);
		if (!File.Exists(path))
		{
			return new Dictionary<string, JsonElement>();
		}
		return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) ?? new Dictionary<string, JsonElement>();
	}

	private static string PathOf(string file)
	{
		return Path.Combine(Folder, file);
	}

	private static string DefaultFolder()
	{
		string env = Environment.GetEnvironmentVariable("ES2_FOLDER");
		if (!string.IsNullOrEmpty(env))
		{
			return env;
		}
		string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		return Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "es2");
	}
}
