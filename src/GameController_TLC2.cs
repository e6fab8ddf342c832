/*
 * Runs the in-level game flow for five mission scenes. Each frame, Update mirrors the player's hit
 * points into a health bar, checks the current scene's win and lose conditions, and refreshes the
 * ammo readout. Win and lose paths go through ShowMClearedPanel and ShowMFpanel. These swap the
 * HUD panels and then, after a delay, load the next scene or the level map, or restart. Static
 * flags are shared with other scripts and reset in Start, and one-shot flags keep those delayed
 * scene loads from being scheduled repeatedly even though Update re-invokes the panels every
 * frame.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameController_TLC2 : MonoBehaviour
{

	/// <summary>
	/// Static, so it keeps its value across scene loads. Start clears it, and once it is true
	/// Update runs the death path every frame.
	/// </summary>
	public static bool isPlayerHealthEnded;
	public GameObject FPSPlayerGO;
	/// <summary>
	/// Replaces FPSPlayerGO in Start when VR control is selected, so everything that follows reads
	/// the VR player.
	/// </summary>
	public GameObject FPSPlayerGO_VR;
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
	public GameObject healthBarFG_VR;

	public GameObject shieldBarBG;
	public GameObject shieldBarFG;

	/// <summary>
	/// Flipped by PauseToggle; the panels, radar and arrow are shown or hidden from its new value.
	/// </summary>
	bool isPaused;

	public static bool isMFailed;
	public static bool isMCleared;


	public GameObject distanceText;
	public GameObject ArrowHead;


	public GameObject joystickGO;

	/// <summary>
	/// Seconds left on the level 3 bomb countdown. Update subtracts frame time only while BombTimer
	/// is active, and the bombs go off once it drops below 1.
	/// </summary>
	public float bomberTimer = 11;

	public GameObject prisoner;
	public GameObject finalDestination;

	public PlayerWeapons playerWeapons;
	WeaponBehavior wb;
	public Text txt_ammo;

	GameObject radarCamera;
	GameObject radarPoint;
	GameObject radarOccluder;
	GameObject radarParent;

	public GameObject radarParent1_VR;
	public GameObject radarParent2_VR;

	public Vector2 ViewPortXY;
	public Vector2 ViewPortWH;

	bool isRadarFullScreen;

	public GameObject secondCrossHair;

	public GameObject HintForPlayerMissionCompletion;

	public AudioClip btnClickSound;

	public GameObject missionCompleteMusic;
	public GameObject missionCompleteSound;
	public GameObject gamePlayMusic;
	public GameObject typingSoundGO;

	public static bool isKeyCollectedL2;
	public static bool isBriefcaseCollectedL2;
	/// <summary>
	/// Activated in Update every frame while isKeyCollectedL2 is true on the level 2 scene; null
	/// entries are skipped.
	/// </summary>
	public GameObject[] level2AfterKeyColActivations;

	public GameObject ObjectInstantiator;

	public GameObject helpGameObject;

	/// <summary>
	/// One-shot guards. The end panels are re-invoked every frame, so these make sure the restart
	/// or next-scene load is scheduled only once per scene.
	/// </summary>
	public static bool isGameOverAdsCall;
	public static bool isGameCompleteAdsCall;

	//level 3 related
	public GameObject BombTimer;
	public GameObject[] bombs;
	public GameObject PlayerChildMine;
	/// <summary>
	/// Indexed in step with bombs, so it needs at least as many entries as bombs.
	/// </summary>
	public GameObject[] colorChangingGOs;
	public GameObject mission3CompleterGO;

	public static bool mission3CompleteBombStart;

	public GameObject[] ActiveAfter2Secs;

	public GameObject bombBeep;

	GameObject CrossHairClone;

	//level 5 related
	public GameObject mission5CompleterGO;

	public GameObject level5MC_GO;

	public GameObject RewardedVideoDialogueGO;

	public GameObject sensitivityGO;

	public GameObject VR_SensitivityGO;

	public GameObject PauseSensitivitySettingGO;

	/// <summary>
	/// Hidden in Start when playing with a gamepad; null entries are skipped.
	/// </summary>
	public GameObject[] OfftheseThings;

	public GameObject EventSystemGO;

	// Use this for initialization
	void Start ()
	{
		// The swap must come before the GetComponent call below, so that FPSPlayer_script belongs
		// to the player actually in use.
		if (VR_nonVRSelector.isVR_Control)
		{
			FPSPlayerGO = FPSPlayerGO_VR;
		}

		// Static fields outlive scene loads, so each flag is reset here before Update reads it.
		isPlayerHealthEnded = false;
		FPSPlayer_script = FPSPlayerGO.GetComponent <FPSPlayer> ();
		radarCamera = GameObject.Find ("radar_camera");
		radarPoint = GameObject.Find ("radar_point");
		radarOccluder = GameObject.Find ("radar_occluder");
		radarParent = GameObject.Find ("Radar");

		isMFailed = false;

		if (PlayerPrefs.GetString ("MusicOn") == "True") {
			gamePlayMusic.SetActive (true);
		}

		isKeyCollectedL2 = false;
		isBriefcaseCollectedL2 = false;

		if (ObjectInstantiator)
			ObjectInstantiator.SetActive (true);

		// ShowMFpanel writes this key, after which the help object stops appearing on level start.
		if (!PlayerPrefs.HasKey ("FirstTimeInstall")) {
			Invoke ("HelpGameObjectOn", 2f);
		}

		isGameOverAdsCall = false;
		isGameCompleteAdsCall = false;

		mission3CompleteBombStart = false;

		isMCleared = false;
		// Levels 3 to 5 turn on the ActiveAfter2Secs objects two seconds after the scene starts.
		if (Application.loadedLevelName.Equals ("Level3_TLC") || Application.loadedLevelName.Equals ("Level4_TLC") || Application.loadedLevelName.Equals ("Level5_TLC")) {
			Invoke ("AciveAfter2Secs", 2f);
		}

		if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
			AdsManager.Instance.hideBanner ();
		}

		CrossHairClone = GameObject.Find ("Crosshair(Clone)");

		if (InputControl.PlayWithGamepad) {

			for (int i = 0; i < OfftheseThings.Length; i++) {

				if (OfftheseThings [i]) {

					OfftheseThings [i].SetActive (false);
				}
			}


		}
	}

	void AciveAfter2Secs ()
	{

		for (int i = 0; i < ActiveAfter2Secs.Length; i++) {

			if (ActiveAfter2Secs [i])
				ActiveAfter2Secs [i].SetActive (true);
		}
	}

	public void SensitivitySetting ()
	{

		sensitivityGO.SetActive (true);
	}

	public void PauseSensitivitySetting ()
	{

		PauseSensitivitySettingGO.SetActive (true);
		pausedPanel.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{

		if (!VR_nonVRSelector.isVR_Control) {
			if (healthBarFG) {
				// Hit points are read on a 0 to 1000 scale, so 250 hit points fill a quarter of
				// the bar.
				healthBarFG.GetComponent <Image> ().fillAmount = FPSPlayer_script.hitPoints / 1000f;
			}
		} else {
			if (healthBarFG_VR) {

				healthBarFG_VR.GetComponent <Image> ().fillAmount = FPSPlayer_script.hitPoints / 1000f;
			}
		}


		//if health nearly/fully 0
		if ((!VR_nonVRSelector.isVR_Control) && (FPSPlayer_script.hitPoints > 1) && (FPSPlayer_script.hitPoints < 200) && (PrioritizedRewardedVideo_DailyReward.willYouWatchAD)) {

			// Between 1 and 200 hit points, outside VR and with the reward offer flag set, the ad
			// dialog opens and time is nearly stopped. This repeats each frame while those
			// conditions hold.
			RewardedVideoDialogueGO.SetActive (true);
			Time.timeScale = .00001f;

		}
				
		// Because this block runs every frame after death, ShowMFpanel is invoked many times. Its
		// isGameOverAdsCall guard schedules the restart only once.
		if ((isPlayerHealthEnded)) {

			FPSPlayer_script.crosshairEnabled = false;
			GamePlayBtnPanel.SetActive (false);
			if (joystickGO)
				joystickGO.SetActive (false);
			if (ArrowHead)
				ArrowHead.SetActive (false);
			if (radarParent)
				radarParent.SetActive (false);

			radarParent1_VR.SetActive (false);
			radarParent2_VR.SetActive (false);
			Invoke ("ShowMFpanel", 6f);
			secondCrossHair.SetActive (false);
		}


		// Escape toggles pause, except after death, after the mission is cleared, or while the
		// pause sensitivity panel is open.
		if (Input.GetKeyUp (KeyCode.Escape) && (!isPlayerHealthEnded) && (!isMCleared) && (!PauseSensitivitySettingGO.activeInHierarchy)) {
			clickSound ();
			PauseToggle ();
		}


		if (Application.loadedLevelName.Equals ("Level1_TLC")) {

			// Level 1 needs the player within 5 units of the destination after the refugees are
			// freed. The hint then shows, and the mission clears once the prisoner is also within
			// 7 units.
			if ((Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 5) && (OpenPrisonerDoor.RefugeesFree)) {

				if (HintForPlayerMissionCompletion)
					HintForPlayerMissionCompletion.SetActive (true);

				if (Vector3.Distance (prisoner.transform.position, finalDestination.transform.position) < 7) {
					Invoke ("ShowMClearedPanel", 2f);
				}

			} else {

				if (HintForPlayerMissionCompletion)
					HintForPlayerMissionCompletion.SetActive (false);
			}


		}


		if (Application.loadedLevelName.Equals ("Level2_TLC")) {

			if (isKeyCollectedL2) {

				for (int i = 0; i < level2AfterKeyColActivations.Length; i++) {

					if (level2AfterKeyColActivations [i]) {

						level2AfterKeyColActivations [i].SetActive (true);

					}

				}

			}

			// Level 2 clears when the briefcase is collected and the player is within 8 units of
			// the destination; the panel's guard absorbs the repeated invokes.
			if (isBriefcaseCollectedL2 && (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 8)) {

				Invoke ("ShowMClearedPanel", 2f);

			}
		}


		if (Application.loadedLevelName.Equals ("Level3_TLC")) {

			if (BombTimer.activeInHierarchy) {
				bomberTimer -= Time.deltaTime;
				// Below 1 second, the bombs are shown and the tinted objects turn black. Within 3
				// units the player still completes; otherwise the mine appears and 1000 damage is
				// sent, which equals a full health bar.
				if (bomberTimer < 1) {

					if (bombBeep)
						bombBeep.SetActive (false);

					for (int i = 0; i < bombs.Length; i++) {

						if (bombs [i]) 
							bombs [i].SetActive (true);

						if (colorChangingGOs [i])
							colorChangingGOs [i].GetComponent<Renderer> ().material.color = new Color (0, 0, 0, 1);
					}


					if (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 3) {
						mission3CompleterGO.SetActive (true);
					} else {
						PlayerChildMine.SetActive (true);
						FPSPlayerGO.SendMessage ("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
					}
				}

				// Two-digit seconds get "00:" and single digits "00:0". For example, 10.4 is cast
				// to 10 and shows "00:10", 9.7 shows "00:09", and 0.5 shows "00:00".
				if (bomberTimer >= 10) {

					if (bomberTimer > 0)
						BombTimer.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "00:" + ((int)bomberTimer).ToString ();
				} else {

					if (bomberTimer > 0)
						BombTimer.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "00:0" + ((int)bomberTimer).ToString ();
				}


				// Reaching the destination before the countdown ends completes the mission and
				// hides BombTimer, so the countdown stops on the next frame.
				if (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 3) {

					GamePlayBtnPanel.SetActive (false);
					mission3CompleterGO.SetActive (true);
					BombTimer.SetActive (false);
				}
			}

			// Another script can set mission3CompleteBombStart while the completer is active. The
			// bombs then appear even though the countdown never ran out.
			if ((mission3CompleterGO.activeInHierarchy) && (mission3CompleteBombStart)) {

				for (int i = 0; i < bombs.Length; i++) {

					if (bombs [i]) 
						bombs [i].SetActive (true);

					if (colorChangingGOs [i])
						colorChangingGOs [i].GetComponent<Renderer> ().material.color = new Color (0, 0, 0, 1);
				}
			}

			// If isMCleared is set from elsewhere, ShowMClearedPanel is called every frame from
			// then on, relying on its one-shot guard.
			if (isMCleared) {

				ShowMClearedPanel ();
			}

			if (isMFailed)
				bombBeep.SetActive (false);

		}

		if (Application.loadedLevelName.Equals ("Level4_TLC")) {

			if ((Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 2) && (!isPlayerHealthEnded)) {
				// Deactivating finalDestination makes this check fail on the next frame, so the
				// clear is scheduled only once.
				if (finalDestination.gameObject.activeInHierarchy) {

					finalDestination.SetActive (false);
					isMCleared = true;
					Invoke ("ShowMClearedPanel", 1f); 
				}
			}
		}

		if (Application.loadedLevelName.Equals ("Level5_TLC")) {

			if ((Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 3) && (!isPlayerHealthEnded)) {

				if (finalDestination.gameObject.activeInHierarchy) {

					finalDestination.SetActive (false);
					// Level 5 only activates its completer object here; the clear panel is not
					// called from this block.
					mission5CompleterGO.SetActive (true);
				}
			}
		}

		// Weapon slots 1 and 8 show no ammo text. Any other slot reads bulletsLeft and ammo from
		// its WeaponBehavior, giving text such as "12/48".
		if ((playerWeapons.currentWeapon != 1) && (playerWeapons.currentWeapon != 8)) {
			wb = playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent <WeaponBehavior> ();
			txt_ammo.text = wb.bulletsLeft + "/" + wb.ammo;
		} else {

			txt_ammo.text = string.Empty;
		}
	}

	public void SitClicked ()
	{

		sitBtnGO.SetActive (false);
		standBtnGO.SetActive (true);
	}

	public void StandClicked ()
	{

		standBtnGO.SetActive (false);
		sitBtnGO.SetActive (true);
	}


	public void PauseToggle ()
	{

		// Level 5 uses a separate branch that also hides the gameplay buttons and joystick, and
		// skips the input module swap.
		if (!Application.loadedLevelName.Equals ("Level5_TLC")) {

			isPaused = !isPaused;
			pausedPanel.SetActive (isPaused);
			distanceText.SetActive (!isPaused);
			if (radarParent)
				radarParent.SetActive (!isPaused);
			
			if(radarParent1_VR)
			radarParent1_VR.SetActive (!isPaused);
			if(radarParent2_VR)
				radarParent2_VR.SetActive (!isPaused);
			

			

			if (ArrowHead)
				ArrowHead.SetActive (!isPaused);


			// While paused, the VR input module is turned off and the touch and standalone modules
			// are turned on so the pause menu can be clicked; resuming reverses this.
			if (isPaused) {
				if (EventSystemGO) {

					EventSystemGO.GetComponent<VRInputModule> ().enabled = false;
					EventSystemGO.GetComponent<TouchInputModule> ().enabled = true;
					EventSystemGO.GetComponent<StandaloneInputModule> ().enabled = true;
				}


				if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
					AdsManager.Instance.showBanner ();
					AdsManager.Instance.ShowInterstitail ();
				}
				

		

				// Invoke delays run on scaled time, so calls already pending when the game pauses
				// are held back until timeScale returns to 1.
				Time.timeScale = .00001f;
			} else {
				Time.timeScale = 1;

				if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
					AdsManager.Instance.hideBanner ();
				}

				if (EventSystemGO) {
					EventSystemGO.GetComponent<VRInputModule> ().enabled = true;
					EventSystemGO.GetComponent<TouchInputModule> ().enabled = false;
					EventSystemGO.GetComponent<StandaloneInputModule> ().enabled = false;
				}
			}

			clickSound ();

		} else {

			// Pausing is ignored while level5MC_GO is active.
			if (!level5MC_GO.activeInHierarchy) {

				isPaused = !isPaused;
				pausedPanel.SetActive (isPaused);
				GamePlayBtnPanel.SetActive (!isPaused);
				if (joystickGO)
					joystickGO.SetActive (!isPaused);
				distanceText.SetActive (!isPaused);
				if (radarParent)
					radarParent.SetActive (!isPaused);
				radarParent1_VR.SetActive (!isPaused);
				radarParent2_VR.SetActive (!isPaused);

				ArrowHead.SetActive (!isPaused);


				if (isPaused) {

					if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
						AdsManager.Instance.showBanner ();
						AdsManager.Instance.ShowInterstitail ();
					}
					Time.timeScale = .00001f;
				
				} else {
					Time.timeScale = 1;
					if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
						AdsManager.Instance.hideBanner ();
					}
				}

				clickSound ();

			
			}
		}
	}

	public void RestartClicked ()
	{

		print ("restart clicked");
		clickSound ();
		// Reloads the current scene by its build index.
		Application.LoadLevel (Application.loadedLevel);

		if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
			AdsManager.Instance.hideBanner ();
		}
	}

	public void MainMenuClicked ()
	{

		clickSound ();
		Application.LoadLevel ("LevelSelectionMapNew");

		if (PlayerPrefs.GetString ("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {
			AdsManager.Instance.hideBanner ();
		}
	}

	public void NextClicked ()
	{

		// Each level name maps to the next level, and level 5 leads to "Level_TLC_1".
		if (Application.loadedLevelName.Equals ("Level1_TLC")) {
			Application.LoadLevel ("Level2_TLC");
		}
		if (Application.loadedLevelName.Equals ("Level2_TLC")) {
			Application.LoadLevel ("Level3_TLC");
		}
		if (Application.loadedLevelName.Equals ("Level3_TLC")) {
			Application.LoadLevel ("Level4_TLC");
		}

		if (Application.loadedLevelName.Equals ("Level4_TLC")) {
			Application.LoadLevel ("Level5_TLC");
		}

		if (Application.loadedLevelName.Equals ("Level5_TLC")) {
			Application.LoadLevel ("Level_TLC_1");
		} 
	}

	void ShowMFpanel ()
	{
		// Shows the failed panel, hides the cleared panel, distance text and typing sound, and
		// enables the player's AudioSource.
		isMFailed = true;
		missionFailedPanel.SetActive (isMFailed);
		missionClearPanel.SetActive (!isMFailed);
		distanceText.SetActive (!isMFailed);
		typingSoundGO.SetActive (!isMFailed);
		FPSPlayerGO.GetComponent<AudioSource> ().enabled = isMFailed;

		// Writing this key stops Start from scheduling the help object on later level loads.
		if (!PlayerPrefs.HasKey ("FirstTimeInstall")) {

			PlayerPrefs.SetString ("FirstTimeInstall", "False");
		}


		// ShowMFpanel is invoked every frame after death, so this flag lets only the first call
		// schedule the restart, two seconds later.
		if (!isGameOverAdsCall) {
			isGameOverAdsCall = true;

			Invoke ("RestartClicked", 2f);
		}
	}

	void ShowMClearedPanel ()
	{

		// Levels 1 to 4 record a clear in PlayerPrefs; level 5 writes no key here.
		if (Application.loadedLevelName.Equals ("Level1_TLC")) {
			PlayerPrefs.SetString ("level1Clear", "true");
		}
		if (Application.loadedLevelName.Equals ("Level2_TLC")) {
			PlayerPrefs.SetString ("level2Clear", "true");
		}
		if (Application.loadedLevelName.Equals ("Level3_TLC")) {
			PlayerPrefs.SetString ("level3Clear", "true");
		}
		if (Application.loadedLevelName.Equals ("Level4_TLC")) {
			PlayerPrefs.SetString ("level4Clear", "true");
		}

		isMCleared = true;

		if (HintForPlayerMissionCompletion)
			HintForPlayerMissionCompletion.SetActive (false);

		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			missionCompleteSound.GetComponent<AudioSource> ().enabled = isMCleared;
		}

		if (joystickGO)
			joystickGO.SetActive (!isMCleared);
		missionClearPanel.SetActive (isMCleared);
		GamePlayBtnPanel.SetActive (!isMCleared);
		missionFailedPanel.SetActive (!isMCleared);
		distanceText.SetActive (!isMCleared);
		if (ArrowHead)
			ArrowHead.SetActive (!isMCleared);
		
		// Turning off InputControl stops player input once the mission is cleared.
		FPSPlayerGO.GetComponent<InputControl>().enabled = false;
		if (radarParent)
			radarParent.SetActive (!isMCleared);
		radarParent1_VR.SetActive (!isMCleared);
		radarParent2_VR.SetActive (!isMCleared);
		 
		secondCrossHair.SetActive (!isMCleared);
		gamePlayMusic.GetComponent<AudioSource> ().volume = .7f;
		FPSPlayer_script.crosshairEnabled = false;

		// Only the first call schedules the follow-up. Levels 1 to 4 move on to the next scene
		// after 2 seconds, and level 5 returns to the level map.
		if (!isGameCompleteAdsCall) {
			isGameCompleteAdsCall = true;
			Invoke ("ShowMissionCompleteADs", 0f);
			if (!Application.loadedLevelName.Equals ("Level5_TLC")) {
				Invoke ("NextClicked", 2f);
			} else {
				Invoke ("MainMenuClicked", 2f);
			}
		}
	}

	public void RadarClicked ()
	{

		isRadarFullScreen = !isRadarFullScreen;
	}

	public void clickSound ()
	{

		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			// Plays only when SoundOn is "True", at twice the normal volume.
			GetComponent<AudioSource> ().PlayOneShot (btnClickSound, 2f);
		}
	}

	void HelpGameObjectOn ()
	{
		if (helpGameObject) {
			helpGameObject.SetActive (true);
		}
	}

	void ShowMissionCompleteADs ()
	{
	
	}

	public void RefillPlayerHealth ()
	{
		// 1000 matches the divisor used for the health bar in Update, so a refill shows a full
		// bar.
		FPSPlayer_script.hitPoints = 1000f;
	}


}
