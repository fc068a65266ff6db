using UnityEngine;

namespace GarsaLio
{
/// <summary>
/// Game-wide state: the pause flag, the game's time scale (and the one before its last change) and
/// the running GameLoop, whose object is the root that spawned objects go under.
/// </summary>
public class GameStatic {

	private static bool paused = false;
	private static float timeScale = 1f;
	private static float previousTimeScale = 1f;
	private static GameLoop currentGameLoop;

	public static float GetTimeScale()
	{
		return timeScale;
	}

	public static void SetTimeScale(float timeScale)
	{
		previousTimeScale = GameStatic.timeScale;
		GameStatic.timeScale = timeScale;
	}

	public static float GetPreviousTimeScale()
	{
		return previousTimeScale;
	}

	public static GameObject GetSceneRoot()
	{
		if(currentGameLoop == null)
			return null;
		return currentGameLoop.gameObject;
	}

	public static GameLoop GetCurrentGameLoop()
	{
		return currentGameLoop;
	}

	public static void SetCurrentGameLoop(GameLoop gameLoop)
	{
		currentGameLoop = gameLoop;
	}

	public static bool IsPaused()
	{
		return paused;
	}

	public static void PauseGame()
	{
		paused = true;
	}

	public static void ResumeGame()
	{
		paused = false;
	}
}
}
