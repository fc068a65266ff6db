/*
 * Builds each named root object through the PoolResources, DefinitionResources and HudResources
 * factories and passes it, with its string key, to Engine.RegisterResource.
 */
using UnityEngine;

/// <summary>
/// Registers every resource the game loads by name (Resources.Load), each built as a prefab.
/// </summary>
internal static class GameResources
{
	/// <summary>
	/// Each factory runs at its call here, so one Register call builds all eleven objects, in the
	/// order listed.
	/// </summary>
	internal static void Register()
	{
		Engine.RegisterResource("PoolMenu", PoolResources.PoolMenu());
		Engine.RegisterResource("PoolsRoot", PoolResources.PoolsRoot());
		Engine.RegisterResource("PayloadDefenitions", DefinitionResources.PayloadDefenitions());
		Engine.RegisterResource("LevelDefenitions", DefinitionResources.LevelDefenitions());
		Engine.RegisterResource("WaveDefenitions", DefinitionResources.WaveDefenitions());
		Engine.RegisterResource("SoundManager", DefinitionResources.SoundManager());
		Engine.RegisterResource("EasySaveSettings", HudResources.EasySaveSettings());
		Engine.RegisterResource("PauseController", HudResources.PauseController());
		Engine.RegisterResource("Hud", HudResources.Hud());
		Engine.RegisterResource("Boards", HudResources.Boards());
		Engine.RegisterResource("Trail", HudResources.Trail());
	}
}
