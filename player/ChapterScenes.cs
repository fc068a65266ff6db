using UnityEngine;
using BunnyBonker;

/// <summary>
/// Registers the chapter scenes under the names Level.GetName() gives; Application.LoadLevelAdditive
/// builds one when the menu asks for it.
/// </summary>
internal static class ChapterScenes
{
	internal static void Register()
	{
		Engine.RegisterScene(Level.Savannah.GetName(), BonkScenes.Savannah);
		Engine.RegisterScene(Level.Sea.GetName(), BonkScenes.Sea);
		Engine.RegisterScene(Level.Space.GetName(), SpaceScene.Build);
		Engine.RegisterScene(Level.Pie.GetName(), PieScene.Build);
	}
}
