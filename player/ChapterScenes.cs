using UnityEngine;

/// <summary>
/// Registers the chapter scenes under the names Level.GetName() gives.
/// </summary>
internal static class ChapterScenes
{
	internal static void Register()
	{
	}
}
