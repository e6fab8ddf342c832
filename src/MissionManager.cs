/*
 * Runs the in-level HUD and mission flow for the Level_TLC_1 to Level_TLC_5 scenes. Start resets
 * the static mission flags, caches the player script and sets up controls for the input mode. Each
 * frame, Update copies player health to the health bar and offers the rewarded-video dialogue at
 * low health. It also hides the controls after death, and counts kills until the area is cleared
 * and the player is guided to the final destination. Reaching the destination schedules
 * ShowMClearedPanel, which saves the level as cleared. Public static flags let code outside this
 * class read or set mission state, and UI buttons call the pause, restart, menu and next-level
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using UnityEngine.Advertisements;
using System.Collections;
using Debug = UnityEngine.Debug;

public class MissionManager : MonoBehaviour {
	
	/// <summary>
	/// Reset to false in Start. While it is true, Update hides the controls every frame and
	/// schedules the mission-failed panel.
	/// </summary>
	public static bool isPlayerHealthEnded;
	public GameObject FPSPlayerGO;
	FPSPlayer FPSPlayer_script;
	public GameObject GamePlayBtnPanel;
	public GameObject pausedPanel;
	public GameObject missionFailedPanel;
	public GameObject missionClearPanel;
	
	public GameObject sitBtnGO;
	public GameObject standBtnGO;
	public GameObject ChangeWeaponBtnGO;
	
	public GameObject healthBarBG;
	public GameObject healthBarFG;
	public GameObject shieldBarBG;
	public GameObject shieldBarFG;
	
	/// <summary>
	/// Flipped by PauseToggle. When true, the pause panel is shown and the gameplay controls are
	/// hidden.
	/// </summary>
	bool isPaused;
	/// <summary>
	/// Set true only by ShowMFpanel and reset in Start.
	/// </summary>
	public static bool isMFailed;
	/// <summary>
	/// Set true by ShowMClearedPanel. While it is true, Update ignores Escape, so the cleared
	/// screen cannot be paused.
	/// </summary>
	public static bool isMCleared;
	
	public GameObject distanceText;
	public GameObject ArrowHead;
	public GameObject joystickGO;
	
	
	public GameObject prisoner;
	public GameObject finalDestination;
	
	
	public PlayerWeapons playerWeapons;
	WeaponBehavior wb;
	public Text txt_ammo;
	
	GameObject radarCamera;
	GameObject radarPoint;
	GameObject radarOccluder;
	
	public GameObject radarParent;

	public Vector2 ViewPortXY;
	public Vector2 ViewPortWH;
	
	/// <summary>
	/// Flipped by RadarClicked on each click.
	/// </summary>
	bool isRadarFullScreen = false;
	
	public GameObject secondCrossHair;
	public GameObject HintForPlayerMissionCompletion;
	public AudioClip btnClickSound;
	
	public GameObject missionCompleteMusic;
	public GameObject missionCompleteSound;
	public GameObject gamePlayMusic;
	public GameObject typingSoundGO;
	
	
	// MISSION 2
	public static bool isKeyCollectedL2;
	public static bool isBriefcaseCollectedL2;
	public GameObject[] level2AfterKeyColActivations;
	
	// For Level 3 and 4 Flyby Objects
	public GameObject ObjectInstantiator;
	
	// Show Help Objext
	public GameObject helpGameObject;
	
	// ADS
	public static bool isGameOverAdsCall;
	public static bool isGameCompleteAdsCall;
	
	// Mission 3
	public GameObject BombTimer;
	public GameObject[] bombs;
	public GameObject PlayerChildMine;
	public GameObject[] colorChangingGOs;
	public GameObject mission3CompleterGO;
	public static bool mission3CompleteBombStart;
	
	// Activate After 2 sec
	public GameObject[] ActiveAfter2Secs;
	public GameObject bombBeep;
	public float bomberTimer = 11;
	
	// MISSION 5
	GameObject CrossHairClone;
	public GameObject mission5CompleterGO;
	public GameObject level5MC_GO;
	
	
	
	// % Mission % General
	public static bool areaCleared;
	/// <summary>
	/// Set per scene. The comparison is exact equality: with 5 enemies, areaCleared is set on the
	/// frame the counter reads 5.
	/// </summary>
	public int  totalEnemies;
	/// <summary>
	/// Static values survive scene loads, which is why Start puts this back to 0 for every level.
	/// </summary>
	public static int enemyKillCounter = 0;
	
	public GameObject PlayerWeapons;
	public GameObject FollowSoundGO;
	public GameObject StampSoundGO;
	
	/// <summary>
	/// Stays null until LoadLevel starts an async load. NextClicked and the Escape check in
	/// ShowMClearedPanel test for null so that a second load is not started.
	/// </summary>
	private AsyncOperation asyncvar;
	public GameObject loadingRotator;
	
	
	public GameObject RewardedVideoDialogueGO;
	
	
	
	// SENSITIVITY
	public GameObject sensitivityGO;
	
	// Pause Sensitivity
	public  GameObject PauseSensitivitySettingGO;
	
	/// <summary>
	/// Hidden in Start when playing with a gamepad. Null entries are skipped.
	/// </summary>
	public GameObject[] OfftheseThings;
	
	
	void Start () {
		// Every static flag is reset here, because statics keep the values left by the previous
		// level.
		enemyKillCounter = 0;
		areaCleared = false;
		distanceText.SetActive( false );
		ArrowHead.SetActive ( false );
	
		isPlayerHealthEnded = false;
		
		// Cached once. Update, ShowMClearedPanel and RefillPlayerHealth all read or write
		// hitPoints and crosshairEnabled through it.
		FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer>();
		
	
		// Looked up by scene object name, and the result is null when no object has that name.
		radarCamera		 = GameObject.Find("radar_camera");
		radarPoint		 = GameObject.Find("radar_point");
		radarOccluder	 = GameObject.Find("radar_occluder");
		
		
		
		isMFailed = false;
		
		// Music plays only when the stored string is exactly "True". A missing key returns an
		// empty string, so music stays off.
		if(PlayerPrefs.GetString("MusicOn") ==  "True"){
			gamePlayMusic.SetActive ( true );
		}
		
		// For level 2
		isKeyCollectedL2 = false;
		isBriefcaseCollectedL2 = false;
		
		
		// For level 3 and 4 Flyby Objects
		if(ObjectInstantiator){
			ObjectInstantiator.SetActive ( true );
		}
		
		// The help object is shown when "FirstTimeInstall" is absent. In this class only
		// ShowMFpanel writes that key, so help appears at each level start until the first mission
		// failure.
		if(!PlayerPrefs.HasKey ( "FirstTimeInstall" )){
			Invoke ( "HelpGameObjectOn", 0 );
		}
		
		
		// For ADS
		isGameOverAdsCall = false;
		isGameCompleteAdsCall = false;
		
		// For Level 3
		mission3CompleteBombStart = false;
		
		// For level 5
		isMCleared = false;
		
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
		}
		
		
		// Found by the name Unity gives an instantiated clone of the Crosshair prefab.
		CrossHairClone = GameObject.Find ( "Crosshair(Clone)" );
		
		
		if(InputControl.PlayWithGamepad){
			for(int i = 0; i < OfftheseThings.Length; i ++ ){
				if(OfftheseThings[i])
					OfftheseThings[i].SetActive(false);
			}
		}
		
		// True unless both input flags are set. For example, gamepad true and touch false gives
		// true, while both true gives false.
		if(!InputControl.PlayWithGamepad || !InputControl.PlayWithTouchControls){
			sensitivityGO.SetActive ( true );
		}
	}
	
	
	
	void PlayerWeaponsActivate(){
		PlayerWeapons.SetActive ( true );
	}
	
	
	void AciveAfter2Secs(){
		for(int i = 0; i < ActiveAfter2Secs.Length; i++){
			if(ActiveAfter2Secs[i])
				ActiveAfter2Secs[i].SetActive ( true );
		}
		
	}
	
	
	public void SensitivitySetting(){
		sensitivityGO.SetActive ( true );
	}
	
	public void PauseSensitivitySetting(){
		PauseSensitivitySettingGO.SetActive ( true );
		pausedPanel.SetActive ( false );
	}
	
	// Update is called once per frame
	void Update () {

		
		// The bar fills in proportion to hitPoints over 1000, the same value that
		// RefillPlayerHealth restores.
		healthBarFG.GetComponent<Image>().fillAmount = FPSPlayer_script.hitPoints / 1000;
		
		
		// The dialogue opens only when both bounds are strict. For example, 150 hit points
		// qualifies, but exactly 1 or 200 does not. Time is then slowed almost to a stop.
		if(PrioritizedRewardedVideo_DailyReward.willYouWatchAD){
			if(FPSPlayer_script.hitPoints > 1 && FPSPlayer_script.hitPoints < 200){
				RewardedVideoDialogueGO.SetActive ( true );
				Time.timeScale = 0.00001f;
			}
		}
		
		
		// This runs on every frame while the flag is set, and the failed panel appears six seconds
		// after it.
		if (isPlayerHealthEnded) {
			FPSPlayer_script.crosshairEnabled = false;
			GamePlayBtnPanel.SetActive ( false );
			joystickGO.SetActive ( false );
			ArrowHead.SetActive ( false );
			
			if(radarParent){
				radarParent.SetActive(false);
			}
			
			Invoke ( "ShowMFpanel", 6f );
			secondCrossHair.SetActive ( false );
		}
		
		
		// Escape toggles pause only while the player is alive, the mission is not cleared and the
		// sensitivity panel is closed.
		if (Input.GetKeyUp(KeyCode.Escape) && !isPlayerHealthEnded && !isMCleared && !PauseSensitivitySettingGO.activeInHierarchy) {
			clickSound();
			PauseToggle ();
		}
		
		// This check is the same in all five levels. Once kills reach totalEnemies, the guide
		// arrow and distance text appear. Coming within 3 units of finalDestination then shows the
		// cleared panel one second later.
		if (Application.loadedLevelName == "Level_TLC_1") {
			if (enemyKillCounter == totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive ( true );
				ArrowHead.SetActive ( true );
				Invoke ( "TurnOnFollowSound", 1 );
				if(Vector3.Distance ( FPSPlayerGO.transform.position, finalDestination.transform.position ) < 3f ) {
					Invoke ( "ShowMClearedPanel", 1 );
				}
			}else{
				if(HintForPlayerMissionCompletion) HintForPlayerMissionCompletion.SetActive ( false );
			}
		}
		
		// For level 2
		if (Application.loadedLevelName == "Level_TLC_2") {
			if (enemyKillCounter == totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive ( true );
				ArrowHead.SetActive ( true );
				Invoke ( "TurnOnFollowSound", 1 );
				if(Vector3.Distance ( FPSPlayerGO.transform.position, finalDestination.transform.position ) < 3f ) {
					Invoke ( "ShowMClearedPanel", 1 );
				}
			}else{
				if(HintForPlayerMissionCompletion) HintForPlayerMissionCompletion.SetActive ( false );
			}
		}
		
		
		// For level 3
		if (Application.loadedLevelName == "Level_TLC_3") {
			if (enemyKillCounter == totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive ( true );
				ArrowHead.SetActive ( true );
				Invoke ( "TurnOnFollowSound", 1 );
				if(Vector3.Distance ( FPSPlayerGO.transform.position, finalDestination.transform.position ) < 3f ) {
					Invoke ( "ShowMClearedPanel", 1 );
				}
			}else{
				if(HintForPlayerMissionCompletion) HintForPlayerMissionCompletion.SetActive ( false );
			}
		}
		
		
		// For level 4
		if (Application.loadedLevelName == "Level_TLC_4") {
			if (enemyKillCounter == totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive ( true );
				ArrowHead.SetActive ( true );
				Invoke ( "TurnOnFollowSound", 1 );
				if(Vector3.Distance ( FPSPlayerGO.transform.position, finalDestination.transform.position ) < 3f ) {
					Invoke ( "ShowMClearedPanel", 1 );
				}
			}else{
				if(HintForPlayerMissionCompletion) HintForPlayerMissionCompletion.SetActive ( false );
			}
		}
		
		
		// For level 5
		if (Application.loadedLevelName == "Level_TLC_5") {
			if (enemyKillCounter == totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive ( true );
				ArrowHead.SetActive ( true );
				Invoke ( "TurnOnFollowSound", 1 );
				if(Vector3.Distance ( FPSPlayerGO.transform.position, finalDestination.transform.position ) < 3f ) {
					Invoke ( "ShowMClearedPanel", 1 );
				}
			}else{
				if(HintForPlayerMissionCompletion) HintForPlayerMissionCompletion.SetActive ( false );
			}
		}

		
		// Weapon slots 1 and 8 clear the ammo text. Any other slot reads its WeaponBehavior from
		// weaponOrder at that index, so 12 bullets left with 60 in reserve shows "12/60".
		if(playerWeapons.currentWeapon != 1 && playerWeapons.currentWeapon != 8){
			wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
			txt_ammo.text = wb.bulletsLeft + "/" + wb.ammo;
		}else{
			txt_ammo.text = string.Empty;
		}
		
		

	}
	
	
	
	
	/// <summary>
	/// Hides the Sit button and shows the Stand button, so exactly one of the pair is visible.
	/// </summary>
	public void SitClicked(){
		sitBtnGO.SetActive ( false );
		standBtnGO.SetActive ( true );
	}
	
	public void StandClicked(){
		standBtnGO.SetActive ( false );
		sitBtnGO.SetActive ( true );
	}
	
	/// <summary>
	/// Flips the pause state and shows or hides the panels to match. In Level_TLC_5, pausing is
	/// allowed only while level5MC_GO is inactive.
	/// </summary>
	public void PauseToggle()
	{
		if(Application.loadedLevelName != "Level_TLC_5"){
			print ( "Here!" );
			isPaused = !isPaused;
			pausedPanel.SetActive (isPaused);
			GamePlayBtnPanel.SetActive (!isPaused);
			joystickGO.SetActive (!isPaused);
			if (areaCleared) {
				distanceText.SetActive (!isPaused);
				ArrowHead.SetActive (!isPaused);
			}
			if(radarParent){
				radarParent.SetActive(!isPaused);
			}
			
			
			if (isPaused) {
			
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
				}
					
				// Time is set almost to zero rather than exactly zero while paused, and resuming
				// puts it back to 1.
				Time.timeScale = 0.00001f;
			}
			else 
			{
				Time.timeScale = 1;
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
				}
				
			}
			
			clickSound();
		}
		else{
			// This branch repeats the same toggle as above, gated on level5MC_GO.
			if(!level5MC_GO.activeInHierarchy){
				isPaused = !isPaused;
				pausedPanel.SetActive (isPaused);
				GamePlayBtnPanel.SetActive (!isPaused);
				joystickGO.SetActive (!isPaused);
				if (areaCleared) {
					distanceText.SetActive (!isPaused);
					ArrowHead.SetActive (!isPaused);
				}
				if(radarParent){
					radarParent.SetActive(!isPaused);
				}
				
				
				if (isPaused) {
				
					if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
					}
						
					Time.timeScale = 0.00001f;
				}
				else 
				{
					Time.timeScale = 1;
					if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
					}
					
				}
				
				clickSound();
			}
		}
	}
	
	public void RestartClicked()//Yes Button
	{
		clickSound();
		// Reloads the current scene by its build index, which runs Start again and resets all the
		// static flags.
		Application.LoadLevel (Application.loadedLevel);
		
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
		}
		
	}
	
	public void MainMenuClicked()//Yes Button
	{
		clickSound();
		Application.LoadLevel ("LevelSelectionMapNew");
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
		}
	}
	
	/// <summary>
	/// Starts an async load of the level that follows the current one. Level_TLC_5 has no branch,
	/// so nothing loads from it. Once asyncvar is set, further clicks are ignored.
	/// </summary>
	public void NextClicked()//Yes Button
	{
		if (Application.loadedLevelName=="Level_TLC_1"){
			
			if(asyncvar == null){
				clickSound();
				
				loadingRotator.SetActive ( true );
				LoadLevel("Level_TLC_2");
			}
			
		}
		if (Application.loadedLevelName=="Level_TLC_2"){
			if(asyncvar == null){
				clickSound();
				loadingRotator.SetActive ( true );
				LoadLevel("Level_TLC_3");
			}
		}
		
		if (Application.loadedLevelName=="Level_TLC_3"){
			if(asyncvar == null){
				clickSound();
				loadingRotator.SetActive ( true );
				LoadLevel("Level_TLC_4");
			}
		}
		
		if (Application.loadedLevelName=="Level_TLC_4"){
			if(asyncvar == null){
				clickSound();
				loadingRotator.SetActive ( true );
				LoadLevel ( "Level_TLC_5" );
			}
		}
		
		
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
		}
	}
	
	/// <summary>
	/// Shows the failed panel, hides the cleared panel and the typing sound, and enables the
	/// player's AudioSource. It also writes "FirstTimeInstall", which stops the help object from
	/// opening in later levels.
	/// </summary>
	void ShowMFpanel() {
		isMFailed = true;
		missionFailedPanel.SetActive (isMFailed);
		missionClearPanel.SetActive (!isMFailed);
		if (areaCleared) {
			distanceText.SetActive (!isMFailed);
			ArrowHead.SetActive (false);
		}
		typingSoundGO.SetActive(!isMFailed);
		FPSPlayerGO.GetComponent<AudioSource>().enabled =  isMFailed;
		
		// To check ad on game over
		if(!PlayerPrefs.HasKey ( "FirstTimeInstall" )){
			
			PlayerPrefs.SetString ( "FirstTimeInstall", "False" );
		}
		// Allows this block to run only once per level, because Update keeps scheduling this
		// method while the player is dead. Start clears the flag.
		if(!isGameOverAdsCall){
			isGameOverAdsCall = true;
			
			
			if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
			}
		}
	}
	
	/// <summary>
	/// Shows the cleared panel and hides the controls, radar and crosshairs. It disables the
	/// player's InputControl, lowers the music volume to 0.7 and saves a "levelNClear" key for the
	/// current scene.
	/// </summary>
	void ShowMClearedPanel() {
		isMCleared = true;
		
		
		
		
		if(HintForPlayerMissionCompletion){
			HintForPlayerMissionCompletion.SetActive ( false );
		}
		
		if(PlayerPrefs.GetString("SoundOn") == "True"){
			StampSoundGO.SetActive ( true );
		}
		
		joystickGO.SetActive (!isMCleared);
		
		missionClearPanel.SetActive (isMCleared);
		GamePlayBtnPanel.SetActive ( !isMCleared );
		missionFailedPanel.SetActive ( !isMCleared );
		if (areaCleared) {
			distanceText.SetActive (!isMCleared);
			ArrowHead.SetActive (!isMCleared);
		}
		
		FPSPlayerGO.GetComponent<InputControl>().enabled = false;
		
		if (radarParent) {
			radarParent.SetActive(!isMCleared);
		}
		
		
		secondCrossHair.SetActive ( !isMCleared );
		gamePlayMusic.GetComponent<AudioSource> ().volume = 0.7f;
		FPSPlayer_script.crosshairEnabled = false;
		if (PlayerPrefs.GetString ("MusicOn") == "True") {
		}
		
		// Escape is checked only on the frame this method runs, and only if no async load has
		// started.
		if (Input.GetKeyUp(KeyCode.Escape) && asyncvar == null) { 
			Application.LoadLevel("MainMenu 1");
		}
		
		
		// Allows the ad call to be scheduled only once per level, even though Update keeps
		// scheduling this method.
		if(!isGameCompleteAdsCall){
			isGameCompleteAdsCall = true;
			Invoke ( "ShowMissionCompleteADs", 0f );
		}
		
		// Each scene name maps to its own key, for example Level_TLC_3 stores "level3Clear" as
		// "true".
		if (Application.loadedLevelName=="Level_TLC_1")
		{
			PlayerPrefs.SetString("level1Clear","true");
		}
		if (Application.loadedLevelName=="Level_TLC_2")
		{
			PlayerPrefs.SetString("level2Clear","true");
		}
		if (Application.loadedLevelName=="Level_TLC_3")
		{
			PlayerPrefs.SetString("level3Clear","true");
		}
		if (Application.loadedLevelName=="Level_TLC_4")
		{
			PlayerPrefs.SetString("level4Clear","true");
		}
		
		if (Application.loadedLevelName=="Level_TLC_5")
		{
			PlayerPrefs.SetString("level5Clear","true");
		}
	}
	
	public void RadarClicked() {
		// Each click flips the full-screen state.
		isRadarFullScreen = !isRadarFullScreen;
		
		if (isRadarFullScreen) {
		}
	}
	
	
	/// <summary>
	/// Plays the click at twice the normal volume scale, but only when "SoundOn" is exactly "True".
	/// </summary>
	public void clickSound()
	{
		if(PlayerPrefs.GetString("SoundOn") ==  "True"){
			GetComponent<AudioSource>().PlayOneShot ( btnClickSound, 2f );
		}
	}
	
	
	/// <summary>
	/// Called through Invoke from Start. If no help object is assigned, nothing happens.
	/// </summary>
	void HelpGameObjectOn(){
		if(helpGameObject)
			helpGameObject.SetActive ( true );
	}
	
	
	void ShowMissionCompleteADs(){
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android){
		}
	}
	
	/// <summary>
	/// Loads the scene at once, unlike NextClicked, which loads asynchronously.
	/// </summary>
	public void Level1Load(){
		clickSound();
		Application.LoadLevel ( "Level_TLC_1");
	}
	
	public void Level2Load(){
		clickSound();
		Application.LoadLevel ( "Level_TLC_2");
	}
	public void Level3Load(){
		clickSound();
		Application.LoadLevel ( "Level_TLC_3");
	}
	public void Level4Load(){
		clickSound();
		Application.LoadLevel ( "Level_TLC_4");
	}
	public void Level5Load(){
		clickSound();
		Application.LoadLevel ( "Level_TLC_5");
	}
	
	/// <summary>
	/// Called after a one-second delay once the area is cleared, and it plays only when sound is
	/// enabled.
	/// </summary>
	void TurnOnFollowSound(){
		if(PlayerPrefs.GetString("SoundOn") ==  "True")
			FollowSoundGO.SetActive ( true );
	}
	
	/// <summary>
	/// Stores the async operation in asyncvar before starting the coroutine, so NextClicked sees a
	/// non-null value and does not start a second load.
	/// </summary>
	public void LoadLevel(string name){
		asyncvar = Application.LoadLevelAsync(name);
		StartCoroutine (Load ());
	}
	
	/// <summary>
	/// Yielding the operation suspends the coroutine until the scene finishes loading.
	/// </summary>
	IEnumerator Load(){
		yield return asyncvar;
	}
	
	/// <summary>
	/// Puts health back at 1000, the value the health bar treats as full.
	/// </summary>
	public void RefillPlayerHealth(){
		FPSPlayer_script.hitPoints = 1000;
		print ( "RefillPlayerHealth" );
	}
}
