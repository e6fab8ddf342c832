/*
 * Checks GameController_TLC2 through scenes named LevelN_TLC, which MissionScene.Build wires and
 * Engine runs frame by frame. SceneTest resets the shared statics and prefs before each test. A
 * test sets statics or prefs first, builds the scene with Scene and then moves time on with
 * Engine.Step for single frames or Run for spans. A load shows up as the scene name that Step or
 * Run returns, taken at the end of the frame that asked for it. Because Engine scales each step by
 * Time.timeScale, delayed calls barely advance while a scene is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

public class GameControllerTests : SceneTest {

	/// <summary>
	/// One 1/30 s frame has run when this returns, so the scripts have started; Build alone leaves
	/// them unstarted.
	/// </summary>
	static GameController_TLC2 Scene (string name, float distance = 20) {
		GameController_TLC2 gc = (GameController_TLC2)MissionScene.Build (name, distance);
		Engine.Step (1 / 30f);
		return gc;
	}

	static FPSPlayer Player (GameController_TLC2 gc) {
		return gc.FPSPlayerGO.GetComponent<FPSPlayer> ();
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void HelpShowsTwoSecondsInOnTheFirstInstallOnly (bool installed) {
		if (installed)
			PlayerPrefs.SetString ("FirstTimeInstall", "False");
		GameController_TLC2 gc = Scene ("Level1_TLC");
		// After Scene's frame, Run(1.9f) adds 57 frames, bringing the total to about 1.93 s, and
		// Run(0.2f) adds 6 more, about 2.13 s, so the 2 s point falls between the two checks.
		Run (1.9f);
		Assert.False (gc.helpGameObject.activeSelf);
		Run (0.2f);
		Assert.Equal (!installed, gc.helpGameObject.activeSelf);
	}

	[Theory]
	[InlineData ("Level2_TLC", false)]
	[InlineData ("Level4_TLC", true)]
	public void LaterLevelsActivateObjectsAfterTwoSeconds (string scene, bool activated) {
		GameController_TLC2 gc = Scene (scene);
		Run (1.9f);
		// Both elements start inactive because ActiveAfter2Secs is in MissionScene's inactive
		// list.
		Assert.False (gc.ActiveAfter2Secs [0].activeSelf);
		Run (0.2f);
		Assert.Equal (activated, gc.ActiveAfter2Secs [1].activeSelf);
	}

	[Theory]
	[InlineData ("True", true)]
	[InlineData ("False", false)]
	public void MusicPlaysOnlyWhenSetOn (string musicOn, bool playing) {
		PlayerPrefs.SetString ("MusicOn", musicOn);
		Assert.Equal (playing, Scene ("Level1_TLC").gamePlayMusic.activeSelf);
	}

	[Fact]
	public void GamepadHidesTheTouchControls () {
		InputControl.PlayWithGamepad = true;
		GameController_TLC2 gc = Scene ("Level1_TLC");
		// Both elements are wired active, so going off can only come from the first frame.
		Assert.False (gc.OfftheseThings [0].activeSelf);
		Assert.False (gc.OfftheseThings [1].activeSelf);
	}

	[Fact]
	public void VrControlUsesTheVrPlayerAndHealthBar () {
		VR_nonVRSelector.isVR_Control = true;
		GameController_TLC2 gc = Scene ("Level1_TLC");
		// 600 of 1000 hit points gives 0.6 on the VR bar; the other bar stays at the Image default
		// of 1.
		gc.FPSPlayerGO_VR.GetComponent<FPSPlayer> ().hitPoints = 600;
		Engine.Step (1 / 30f);
		Assert.Equal (0.6f, gc.healthBarFG_VR.GetComponent<Image> ().fillAmount);
		Assert.Equal (1f, gc.healthBarFG.GetComponent<Image> ().fillAmount);
	}

	[Fact]
	public void HudShowsHealthAndAmmo () {
		GameController_TLC2 gc = Scene ("Level1_TLC");
		WeaponBehavior weapon = gc.playerWeapons.weaponOrder [0].GetComponent<WeaponBehavior> ();
		// 12 bullets and 60 ammo on weapon 0 read as "12/60". Later, 1500 hit points would be 1.5,
		// but Image clamps the fill to 1.
		weapon.bulletsLeft = 12;
		weapon.ammo = 60;
		Player (gc).hitPoints = 600;
		Engine.Step (1 / 30f);
		Assert.Equal (0.6f, gc.healthBarFG.GetComponent<Image> ().fillAmount);
		Assert.Equal ("12/60", gc.txt_ammo.text);
		Player (gc).hitPoints = 1500;
		gc.playerWeapons.currentWeapon = 1;
		Engine.Step (1 / 30f);
		Assert.Equal (1f, gc.healthBarFG.GetComponent<Image> ().fillAmount);
		Assert.Equal ("", gc.txt_ammo.text);
		// Index 8 is past both weapons. The text is set to "x" first, so an empty result shows
		// that the frame rewrote it.
		gc.playerWeapons.currentWeapon = 8;
		gc.txt_ammo.text = "x";
		Engine.Step (1 / 30f);
		Assert.Equal ("", gc.txt_ammo.text);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void LowHealthOffersTheRewardedVideo (bool willWatch) {
		PrioritizedRewardedVideo_DailyReward.willYouWatchAD = willWatch;
		GameController_TLC2 gc = Scene ("Level1_TLC");
		// 150 hit points is low. Whether the dialogue opens and time slows to 0.00001 depends only
		// on willYouWatchAD.
		Player (gc).hitPoints = 150;
		Engine.Step (1 / 30f);
		Assert.Equal (willWatch, gc.RewardedVideoDialogueGO.activeSelf);
		Assert.Equal (willWatch ? 0.00001f : 1f, Time.timeScale);
	}

	[Fact]
	public void DeathShowsTheFailedPanelThenRestarts () {
		GameController_TLC2 gc = Scene ("Level1_TLC");
		// The stub converts the int 1000 to the float parameter; hit points reach 0, which sets
		// isPlayerHealthEnded on both controllers.
		gc.FPSPlayerGO.SendMessage ("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
		Run (0.1f);
		Assert.False (gc.GamePlayBtnPanel.activeSelf);
		Assert.False (gc.secondCrossHair.activeSelf);
		// Counting from the death, Run(0.1f) and Run(5.8f) make 177 frames, 5.9 s, and Run(0.2f)
		// brings it to 6.1 s, so the panel appears about 6 s after death. The reload of the same
		// level comes roughly 2 s after that.
		Run (5.8f);
		Assert.False (gc.missionFailedPanel.activeSelf);
		Run (0.2f);
		Assert.True (gc.missionFailedPanel.activeSelf);
		Assert.Equal ("False", PlayerPrefs.GetString ("FirstTimeInstall"));
		Assert.Null (Run (1.9f));
		Assert.Equal ("Level1_TLC", Run (0.2f));
	}

	[Fact]
	public void EscapePausesAndResumes () {
		GameController_TLC2 gc = Scene ("Level1_TLC");
		// A release counts only in the next Step, which clears it at the end.
		Engine.Release (KeyCode.Escape);
		Engine.Step (1 / 30f);
		Assert.True (gc.pausedPanel.activeSelf);
		Assert.Equal (0.00001f, Time.timeScale);
		Assert.False (gc.EventSystemGO.GetComponent<VRInputModule> ().enabled);
		Assert.True (gc.EventSystemGO.GetComponent<TouchInputModule> ().enabled);
		Assert.True (gc.EventSystemGO.GetComponent<StandaloneInputModule> ().enabled);
		Engine.Release (KeyCode.Escape);
		Engine.Step (1 / 30f);
		Assert.False (gc.pausedPanel.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (gc.EventSystemGO.GetComponent<VRInputModule> ().enabled);
	}

	/// <summary>
	/// Level 5 with its completer off pauses. The same level with the completer on refuses, and so
	/// does level 1 after death.
	/// </summary>
	[Theory]
	[InlineData ("Level5_TLC", false, false, true)]
	[InlineData ("Level5_TLC", true, false, false)]
	[InlineData ("Level1_TLC", false, true, false)]
	public void EscapeIsRefusedInLevel5WhileItsCompleterRunsAndAfterDeath (string scene, bool completerOn, bool dead, bool paused) {
		GameController_TLC2 gc = Scene (scene);
		gc.level5MC_GO.SetActive (completerOn);
		if (dead)
			gc.FPSPlayerGO.SendMessage ("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
		Engine.Release (KeyCode.Escape);
		Engine.Step (1 / 30f);
		Assert.Equal (paused, gc.pausedPanel.activeSelf);
	}

	[Fact]
	public void Level1ClearsWithTheFreedPrisonerAtTheDestination () {
		OpenPrisonerDoor.RefugeesFree = true;
		// At distance 1 the player stands at the destination. The clear panel appears within 2.1
		// s, and the load of level 2 comes within 2.1 s after that.
		GameController_TLC2 gc = Scene ("Level1_TLC", 1);
		Assert.True (gc.HintForPlayerMissionCompletion.activeSelf);
		Run (2.1f);
		Assert.True (gc.missionClearPanel.activeSelf);
		Assert.Equal ("true", PlayerPrefs.GetString ("level1Clear"));
		Assert.Equal ("Level2_TLC", Run (2.1f));
	}

	[Fact]
	public void Level1WaitsForThePrisoner () {
		OpenPrisonerDoor.RefugeesFree = true;
		// Built without a frame, so the prisoner can be moved before the scripts start; at x = 10
		// it is 9 units from the player at x = 1.
		GameController_TLC2 gc = (GameController_TLC2)MissionScene.Build ("Level1_TLC", 1);
		gc.prisoner.transform.position = new Vector3 (10, 0, 0);
		Assert.Null (Run (5));
		Assert.True (gc.HintForPlayerMissionCompletion.activeSelf);
		Assert.False (gc.missionClearPanel.activeSelf);
	}

	[Fact]
	public void Level2ClearsWithTheBriefcaseAtTheDestination () {
		// The key flag is static and is raised after the first frame; the next frame turns on both
		// activations. The briefcase then leads to the level 3 load.
		GameController_TLC2 gc = Scene ("Level2_TLC", 5);
		GameController_TLC2.isKeyCollectedL2 = true;
		Engine.Step (1 / 30f);
		Assert.True (gc.level2AfterKeyColActivations [0].activeSelf);
		Assert.True (gc.level2AfterKeyColActivations [1].activeSelf);
		Assert.Null (Run (1));
		GameController_TLC2.isBriefcaseCollectedL2 = true;
		Assert.Equal ("Level3_TLC", Run (4.2f));
	}

	[Fact]
	public void Level3BombsGoOffWhenTheTimerRunsOut () {
		GameController_TLC2 gc = Scene ("Level3_TLC");
		Text timer = gc.BombTimer.transform.GetChild (0).GetComponent<Text> ();
		Assert.Equal ("00:10", timer.text);
		// With a zero step the time does not move and the text stays "00:10". One 1/30 s frame
		// leaves about 9.97 s, shown as "00:09", so fractions are dropped.
		gc.bomberTimer = 10;
		Engine.Step (0);
		Assert.Equal ("00:10", timer.text);
		Engine.Step (1 / 30f);
		Assert.Equal ("00:09", timer.text);
		// From 1 s, one frame runs the timer out: bombs go off, colours turn black, the mine
		// appears and the player's hit points end at 0.
		gc.bomberTimer = 1;
		Engine.Step (1 / 30f);
		Assert.True (gc.bombs [1].activeSelf);
		Assert.Equal (new Color (0, 0, 0, 1), gc.colorChangingGOs [1].GetComponent<Renderer> ().material.color);
		Assert.True (gc.PlayerChildMine.activeSelf);
		Assert.Equal (0f, Player (gc).hitPoints);
		Assert.False (gc.mission3CompleterGO.activeSelf);
	}

	[Fact]
	public void Level3ClearsAtTheDestination () {
		// At distance 1 the first frame hides the timer and starts the completer; isMCleared then
		// leads to the level 4 load.
		GameController_TLC2 gc = Scene ("Level3_TLC", 1);
		Assert.False (gc.BombTimer.activeSelf);
		Assert.True (gc.mission3CompleterGO.activeSelf);
		GameController_TLC2.isMCleared = true;
		Assert.Equal ("Level4_TLC", Run (2.1f));
	}

	[Fact]
	public void Level4ClearsOnceAtTheDestination () {
		GameController_TLC2 gc = Scene ("Level4_TLC", 1);
		Assert.False (gc.finalDestination.activeSelf);
		Run (1.1f);
		Assert.True (gc.missionClearPanel.activeSelf);
		Assert.Equal ("true", PlayerPrefs.GetString ("level4Clear"));
		Assert.Equal ("Level5_TLC", Run (2));
	}

	[Fact]
	public void Level5StartsItsCompleterAtTheDestination () {
		// Distance 2 counts as at the destination in level 5.
		Assert.True (Scene ("Level5_TLC", 2).mission5CompleterGO.activeSelf);
	}

	[Fact]
	public void ButtonsSwapPanelsAndRefillHealth () {
		GameController_TLC2 gc = Scene ("Level1_TLC");
		gc.SitClicked ();
		Assert.True (gc.standBtnGO.activeSelf && !gc.sitBtnGO.activeSelf);
		gc.StandClicked ();
		Assert.True (gc.sitBtnGO.activeSelf && !gc.standBtnGO.activeSelf);
		Player (gc).hitPoints = 100;
		gc.RefillPlayerHealth ();
		Engine.Step (1 / 30f);
		Assert.Equal (1f, gc.healthBarFG.GetComponent<Image> ().fillAmount);
		// The sensitivity setting replaces the paused panel rather than opening over it.
		gc.PauseToggle ();
		gc.PauseSensitivitySetting ();
		Assert.True (gc.PauseSensitivitySettingGO.activeSelf);
		Assert.False (gc.pausedPanel.activeSelf);
		gc.MainMenuClicked ();
		Assert.Equal ("LevelSelectionMapNew", Engine.Step (1 / 30f));
	}

	[Theory]
	[InlineData ("Level1_TLC", "Level2_TLC")]
	[InlineData ("Level2_TLC", "Level3_TLC")]
	[InlineData ("Level3_TLC", "Level4_TLC")]
	[InlineData ("Level4_TLC", "Level5_TLC")]
	[InlineData ("Level5_TLC", "Level_TLC_1")]
	public void NextLoadsTheFollowingLevel (string scene, string next) {
		Scene (scene).NextClicked ();
		Assert.Equal (next, Engine.Step (1 / 30f));
	}
}
