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

	/// <summary>
	/// A chapter scene's root, named after its level, holding the level's loop; the 2D camera a Unity
	/// scene carries to be played alone (MenuManager destroys it when the level loads from the menu, the
	/// menu's camera stays) and the CommonLoader that loads the pools, HUD and boards on top of the
	/// menu's resources. Returns the loop.
	/// </summary>
	internal static T Root<T>(LevelEnum level) where T : GameLoop
	{
		GameObject root = Build.Root(Level.GetFromEnum(level).GetName());
		T loop = Build.Add<T>(root);
		loop.levelId = level;
		Build.Add<tk2dCamera>(Build.Obj("_tk2dCamera", root, 0, 0, -10)).screenExtents = Startup.ScreenExtents;
		Build.Add<CommonLoader>(Build.Obj("CommonLoader", root)).loadMenu = false;
		return loop;
	}
}
