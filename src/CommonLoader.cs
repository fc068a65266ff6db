/*
 * Instantiates shared prefabs from Resources on Awake and caches the pause controller in a static
 * field for other classes. The menu set is always loaded; when loadMenu is false, the pool, HUD
 * and boards prefabs are loaded after it.
 */
using UnityEngine;

public class CommonLoader : MonoBehaviour 
{
	public bool loadMenu = false;
	public bool loadPie = false;
	
	public bool loadLevel01 = false;
	public bool loadLevel02 = false;
	public bool loadLevel03 = false;
	
	internal static WelnoVan.PauseController pause_controller;
	
	void Awake()
	{
		if(loadMenu)
			LoadMenu();
		else
		{
			LoadMenu();
			
			//FOR THE OTHERS, ALWAYS LOAD THE MENU FIRST! THEN THE LEVEL WILL BE LOADED ON TOP OF THE MENU
			
			LoadResource("PoolsRoot");
			LoadResource("Hud");
			LoadResource("Boards");
		}
	}
	
	void ChangeResolution()
	{
		Screen.SetResolution(1280, 720, false);
	}

	void LoadMenu()
	{
		LoadResource("PoolMenu");
		LoadResource("PayloadDefenitions");
		LoadResource("LevelDefenitions");
		LoadResource("WaveDefenitions");
		LoadResource("SoundManager");
		LoadResource("EasySaveSettings");		
		
		GameObject pauseControllerObject = LoadResource("PauseController");
		
		if(pause_controller == null)
			pause_controller = pauseControllerObject.GetComponent<WelnoVan.PauseController>();
	}
	
	void LoadPie()
	{
	}
	
	internal static GameObject LoadResource(string resource)
	{
		// Clones are named with a leading underscore, so a second request for the same resource
		// (for example "Hud" finding "_Hud") returns the existing object instead of instantiating
		// another.
		GameObject existing = GameObject.Find("_" + resource);
		
		if(existing == null)
		{
			GameObject go = Instantiate(Resources.Load(resource)) as GameObject;
			go.name = "_" + resource;
			return go;
		}
		else
		{
			return existing;
		}
	}
	
	
}
