// Stand-in for UnityEngine.Debug (Unity engine).
using System;

namespace UnityEngine
{
	// Each call prints one line to the current Console.Out (looked up at call time so tests can capture it).
	public static class Debug
	{
		private static readonly object writeLock = new object();

		public static void Log(object message)
		{
			Write(string.Empty, message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		private static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (writeLock)
			{
				Console.Out.WriteLine(prefix + text);
				Console.Out.Flush();
			}
		}
	}
}
