/*
 * Runs a level as a chain of timed waves. NewGame resets the managers and calls NextLevel, which
 * cleans up and starts the level. waveTimer is ticked from Update, and its stop event ends the
 * wave, then either prepares the next wave or, after the last one, shows the time-is-up board. The
 * duration of each finished wave is stored so the HUD can show the time left in the whole level.
 * Time bonuses are added to the timer only during the last wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaLio;
using BunnyBonker;

public class GameLoop : MonoBehaviour {

	public LevelEnum				levelId;
	
	protected Timer					waveTimer;
	protected float					waveLenght;
	protected bool					waveIsActive;
	protected bool					gameIsActive;


	internal Board					boardTimeIsUp;
	internal Board					boardScore;
	internal Board					currentBoard;

	protected float					levelDuration;
	protected int					totalWaves;
	protected bool 					spawnEntities 					= true;	

	private int						timeBonus;
	/// <summary>
	/// EndWave uses Add, so a wave number can end only once per level, because Dictionary.Add
	/// throws on a repeated key.
	/// </summary>
	private Dictionary<int, float>	wavesTime;


	private bool					doTestPowerup					= false;
	private PowerUpType				testPowerUp						= PowerUpType.AntiGravity;
	/// <summary>
	/// A negative value means no power-up is scheduled; CleanLevel sets it back.
	/// </summary>
	private float					spawnPowerUpAtTime				= -1;


	public							GameLoop () {}	

	public void OnEnable(){
		Enable();
	}

	private void OnDisable(){		
		Disable();
	}
	
	protected virtual void Enable () {}

	protected virtual void Disable () {}

	
	private void Awake() {

		// Made in Awake so the timer exists before Start or any NewGame call uses it.
		waveTimer					= new Timer();
		waveTimer.TimerUpdate		+= OnTimerUpdate;
		waveTimer.TimerStop			+= EndWave;

		wavesTime					= new Dictionary<int, float>();
		
	}

	private void Start(){

		Init();

		InitPanels();
		InitBoards();

		GameObject objMenus	= GameObject.Find("Menus");

		// With a Menus object in the scene, NewGame is not called here.
		if(objMenus == null)
			NewGame();

	}



	protected virtual void Init(){ 
		waveIsActive					= false;
	}

	protected virtual void InitPanels(){
		
	}

	protected Vector3 GetScreenCenter(){
		return HelperPosition.GetAnchorVector3(Anchor.MiddleCenter);
	}

	protected virtual void InitBoards(){}

	protected virtual void ResetBoards () {		
		if(currentBoard != null)
			currentBoard.Hide();

		if(boardTimeIsUp != null)
			boardTimeIsUp.Reset ();
		
		if(boardScore != null)
			boardScore.Reset ();

	}

	internal virtual void NewGame(){
		
		// Cancelling first keeps a running wave from firing EndWave into the new game.
		waveTimer.CancelTimer();

		WaveManager.currentLevelName	= Level.GetFromEnum(levelId);
		
		totalWaves						= WaveManager.Instance.getNumberOfWaves(WaveManager.currentLevelName);
		levelDuration					= WaveTemplates.Instance.getLevelDuration(WaveManager.currentLevelName);

		HudManager.Instance.UpdateHudLook();
		HudManager.Instance.HideGameHudNoAnim();
		ScoreManager.Instance.NewGame ();
		WaveManager.currentLevelNumber = 0;
		NextLevel ();

	}

	internal virtual void NextLevel(){
		CleanLevel();
		gameIsActive				= true;
		StartLevel();
	}

	internal void MainMenu(){

		if(MenuManager.Instance != null)
			MenuManager.Instance.ToMenu();
	}

	internal virtual void StartLevel() {
		
		waveIsActive				= false;
		timeBonus					= 0;
		wavesTime.Clear();


		WaveManager.currentLevelNumber++;
		// Counts restart at 0 because PrepareNextWave increments before it reads, so the first
		// wave is 1.
		WaveManager.currentWaveNumber = 0;
		ScoreManager.Instance.NewLevel();

		
		Debug.Log ("Starting Level "+WaveManager.currentLevelName+" number "+WaveManager.currentLevelNumber);
	}
	
	internal virtual void EndLevel(){
		
		Debug.Log ("Ending Level "+WaveManager.currentLevelName);
		

		waveIsActive				= false;
	}

	internal virtual void ExitLevel(){
		if(currentBoard != null)
			currentBoard.Hide();

		waveTimer.CancelTimer();	
	}

	internal virtual void ExitGame(){
		
		Debug.Log ("Exit game.");
		BoardsManager.Instance.scorePanel.Exit();
		gameIsActive				= false;

		CleanLevel();

	}
	
	internal virtual void CleanLevel(){
		
		Debug.Log ("Cleaning Level "+WaveManager.currentLevelName);
		
		waveIsActive				= false;
		spawnPowerUpAtTime			= -1;
		
		if(currentBoard != null)
			currentBoard.Hide();
		
		ResetBoards();
		
		RemoveAllEntities();
	}

	internal virtual void RemoveAllEntities(){
		
		Spawner.PopAllSpawnable();
	}

	
	/// <summary>
	/// Pops spawnables one at a time, 0.01s apart, until PopOne returns false or the game becomes
	/// inactive.
	/// </summary>
	private IEnumerator PopAllEntities(){
		
		while(true){
			
			if(!gameIsActive)
				break;
			
			bool res		= Spawner.PopOne();
			
			if(res)
				yield return new WaitForSeconds(0.01f);
			else				
				break;
			
		}	
		
		yield return null;
	}

	
	internal void SpawnEntities(bool spawn){
		spawnEntities			= spawn;
	}

	internal void PrepareNextWave (){

		WaveManager.currentWaveNumber++;
		
		Debug.Log("Prepare Wave "+WaveManager.currentWaveNumber);
		
		WaveManager.currentWave		= WaveManager.Instance.getCurrentWave();
		
		waveLenght					= WaveManager.currentWave.duration;

		WaveManager.Instance.SetDifficultyModifier();

		HudManager.Instance.UpdateInfoBox();

		StartWave();
	}	

	internal float GetLevelDuration(){
		return levelDuration;
	}

	internal float GetTimePassed(){
	
		float time = 0;
	
		foreach(float t in wavesTime.Values){
			time				+= t;
		}
	
		// Finished waves plus the current wave's elapsed time: waves of 30 and 25 seconds plus 10
		// seconds into the current one give 65.
		return time + waveTimer.GetSecondsPassed();
	}
	
	internal float GetTimeLeft(){
		return GetLevelDuration() - GetTimePassed();
	}
	
	private void OnTimerUpdate(int secondsLeft){

		// If this is last wave, add the total time.
		if(WaveManager.currentWaveNumber == totalWaves){

			// On the last wave the main display leaves out the bonus, clamped at 0: with 15
			// seconds left and a bonus of 5 it shows 10.
			float time					= GetTimeLeft() - timeBonus;

			if(time < 0)
				time					= 0;


			float bonus					= waveTimer.GetBonusTimeLeft();

			if(time == 0 && timeBonus > 0 && bonus == timeBonus)
				HudManager.Instance.ShowBonusTime();

			HudManager.Instance.OnTimerUpdate(time);
				
			
			HudManager.Instance.OnTimerBonusUpdate(bonus);
			
		}else{
			
			HudManager.Instance.OnTimerUpdate(GetTimeLeft());
			HudManager.Instance.OnTimerBonusUpdate(timeBonus);
		}

	}

	internal virtual		void StartWave () {

		Debug.Log ("Start Wave " + WaveManager.currentWaveNumber);
		
		waveIsActive					= true;

		HudManager.Instance.ShowGameHud(waveLenght);

		waveTimer.StartTimer( waveLenght );

		// Bonus earned in earlier waves is only displayed until the last wave, which adds it to
		// its timer.
		if(WaveManager.currentWaveNumber == totalWaves){
			waveTimer.AddTimeBonus(timeBonus);
		}

	}

	internal	virtual void EndWave	() {

		Debug.Log ("End Wave " + WaveManager.currentWaveNumber);

		waveIsActive					= false;

		// Stored before PrepareNextWave restarts the timer, so GetTimePassed keeps this wave's
		// time.
		wavesTime.Add(WaveManager.currentWaveNumber, waveTimer.GetDuration());

		if(WaveManager.currentWaveNumber >= totalWaves){
			ShowTimeIsUp();
		}else{
			PrepareNextWave();
		}
		
	}

	private void Update(){

		// The wave timer only advances here, so its update and stop events fire from this frame
		// loop.
		waveTimer.UpdateTimer();

		if(currentBoard != null)
			currentBoard.Update();

		OnUpdate();
	}

	protected virtual void OnUpdate () {}

	protected void ShowTimeIsUp(){
		InitPanelTimeIsUp();
		boardTimeIsUp.Show();

		RemoveAllEntities();
	}

	internal virtual void ShowBonk(){

	}

	internal virtual void ShowScore(){

		InitPanelScore();
		boardScore.Show();

		BoardsManager.Instance.scorePanel.UpdateScores();

		MyTools.playMusic(MusicNames.Music_ScoreCard);
	}

	internal void AddTimeBonus(int bonus){
		timeBonus					+= bonus;

		if(WaveManager.currentWaveNumber == totalWaves){
			waveTimer.AddTimeBonus(bonus);
			HudManager.Instance.OnTimerBonusUpdate(waveTimer.GetBonusTimeLeft() + bonus);
		}else{
			HudManager.Instance.OnTimerBonusUpdate(timeBonus);
		}
	}

	internal virtual void ShowLevelTitle(){

	}

	internal virtual void ShowLevelOutro(){

	}

	protected void OnComplete_Hide(AbstractGoTween tween){
		
	}

	/// <summary>
	/// Builds a new score board each time; it waits for input and has no next event.
	/// </summary>
	private void InitPanelScore(){		
		
		ScorePanel sPanel			= BoardsManager.Instance.scorePanel;

		boardScore					= new Board(sPanel.hitZone);
		boardScore.autoNext			= false;
		boardScore.nextEvent		= NextEvent.None;
		boardScore.panel			= sPanel.gameObject;
		boardScore.transitionIn		= TransitionType.DropDown;		
		boardScore.transitionOut	= TransitionType.MoveUp;		
		boardScore.owner			= this;

		sPanel.Enter(this);
		
	}

	/// <summary>
	/// The time-is-up board moves on by itself to the score board and hides the HUD.
	/// </summary>
	protected virtual	void InitPanelTimeIsUp(){
		
		tk2dUIItem hit				= BoardsManager.Instance.timeIsUpHitZone;

		boardTimeIsUp				= new Board(hit);
		boardTimeIsUp.autoNext		= true;
		boardTimeIsUp.hideHud 		= true;
		boardTimeIsUp.nextEvent		= NextEvent.ShowScore;
		
		boardTimeIsUp.panel			= BoardsManager.Instance.timeIsUp;
		
		boardTimeIsUp.transitionIn	= TransitionType.ScaleIn;
		boardTimeIsUp.transitionOut	= TransitionType.ScaleOut;
		
		boardTimeIsUp.owner			= this;

		boardTimeIsUp.playOnShow 	= SoundNames.TimeOut;

	}


	protected void SpawnPowerUP(){

		// The first call only schedules a spawn 1 to 20 seconds ahead.
		if(spawnPowerUpAtTime < 0){

			if(doTestPowerup)
				spawnPowerUpAtTime		= Time.time + 1;
			else			
				spawnPowerUpAtTime		= Time.time + UnityEngine.Random.Range(1f, 20f);

		}
		if(Time.time < spawnPowerUpAtTime)
			return;
		
		PowerUpType power				= PowerUpType.None;

		if(doTestPowerup)
			power						= testPowerUp;
		else			
			power						= (PowerUpType)(int)UnityEngine.Random.Range(1f, 4f);


		Spawner.SpawnPowerUp			(power);
	

		if(doTestPowerup)
			spawnPowerUpAtTime			= Time.time + 1;
		else			
			spawnPowerUpAtTime			= Time.time + UnityEngine.Random.Range(GetLevelDuration()/4, 15);
	}
}
