/*
 * Checks MissionManager through scenes named Level_TLC_N, built with MissionScene.Build and run on
 * Engine's frames after SceneTest resets shared statics and prefs. The Scene helper runs one
 * frame. Tests that must set fields such as totalEnemies before the first frame call Build
 * directly and step themselves.
 */
using UnityEngine;
using Xunit;

public class MissionManagerTests : SceneTest {

	static MissionManager Scene (string name, float distance = 20) {
		MissionManager mm = (MissionManager)MissionScene.Build (name, distance);
		Engine.Step (1 / 30f);
		return mm;
	}

	[Fact]
	public void StartHidesTheGuideAndShowsHelpAtOnce () {
		// totalEnemies is set between Build and the first frame, so the first frame already sees
		// 3.
		MissionManager mm = (MissionManager)MissionScene.Build ("Level_TLC_1", 20);
		mm.totalEnemies = 3;
		Engine.Step (1 / 30f);
		Assert.False (mm.distanceText.activeSelf);
		Assert.False (mm.ArrowHead.activeSelf);
		Assert.True (mm.helpGameObject.activeSelf);
	}

	[Theory]
	[InlineData (true, false, true)]
	[InlineData (true, true, false)]
	public void SensitivityPanelShowsUnlessGamepadAndTouchAreSet (bool gamepad, bool touch, bool shown) {
		InputControl.PlayWithGamepad = gamepad;
		InputControl.PlayWithTouchControls = touch;
		Assert.Equal (shown, Scene ("Level_TLC_1").sensitivityGO.activeSelf);
	}

	[Fact]
	public void AreaClearsWhenAllEnemiesAreKilled () {
		PlayerPrefs.SetString ("MusicOn", "True");
		MissionManager mm = (MissionManager)MissionScene.Build ("Level_TLC_2", 20);
		// With 1 of 2 enemies killed, the arrow stays hidden. At 2 kills with the player 10 units
		// out, the arrow and distance text show. Moving to 2 units clears the area within 1.1 s:
		// the clear panel shows, the prefs get level2Clear, the player's input is disabled and the
		// music drops to 0.7 volume.
		mm.totalEnemies = 2;
		Engine.Step (1 / 30f);
		MissionManager.enemyKillCounter = 1;
		mm.FPSPlayerGO.transform.position = Vector3.zero;
		Run (1.5f);
		Assert.False (mm.ArrowHead.activeSelf);
		Assert.False (mm.missionClearPanel.activeSelf);
		MissionManager.enemyKillCounter = 2;
		mm.FPSPlayerGO.transform.position = new Vector3 (10, 0, 0);
		Run (1.5f);
		Assert.True (mm.ArrowHead.activeSelf);
		Assert.True (mm.distanceText.activeSelf);
		Assert.False (mm.missionClearPanel.activeSelf);
		mm.FPSPlayerGO.transform.position = new Vector3 (2, 0, 0);
		Run (1.1f);
		Assert.True (mm.missionClearPanel.activeSelf);
		Assert.Equal ("true", PlayerPrefs.GetString ("level2Clear"));
		Assert.False (mm.FPSPlayerGO.GetComponent<InputControl> ().enabled);
		Assert.Equal (0.7f, mm.gamePlayMusic.GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void DeathShowsTheFailedPanelWithoutRestart () {
		MissionManager mm = Scene ("Level_TLC_1");
		mm.FPSPlayerGO.SendMessage ("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver);
		// Run(6) is 180 frames, so the panel appears between 6.0 and 6.2 s after death. No load
		// follows in the next 5 s.
		Run (6);
		Assert.False (mm.missionFailedPanel.activeSelf);
		Run (0.2f);
		Assert.True (mm.missionFailedPanel.activeSelf);
		Assert.Null (Run (5));
	}

	[Theory]
	[InlineData ("Level_TLC_1", "Level_TLC_2")]
	[InlineData ("Level_TLC_2", "Level_TLC_3")]
	[InlineData ("Level_TLC_3", "Level_TLC_4")]
	[InlineData ("Level_TLC_4", "Level_TLC_5")]
	public void NextLoadsTheFollowingLevel (string scene, string next) {
		MissionManager mm = Scene (scene);
		mm.NextClicked ();
		// The rotator shows at once, while the load takes effect at the end of the next frame.
		Assert.True (mm.loadingRotator.activeSelf);
		Assert.Equal (next, Engine.Step (1 / 30f));
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	public void LevelButtonsLoadTheirScene (int level) {
		MissionManager mm = Scene ("Level_TLC_1");
		// The methods Level1Load to Level5Load are found by name and load Level_TLC_1 to
		// Level_TLC_5.
		typeof (MissionManager).GetMethod ("Level" + level + "Load").Invoke (mm, null);
		Assert.Equal ("Level_TLC_" + level, Engine.Step (1 / 30f));
	}

	[Fact]
	public void RestartReloadsTheScene () {
		Scene ("Level_TLC_3").RestartClicked ();
		Assert.Equal ("Level_TLC_3", Engine.Step (1 / 30f));
	}

	[Fact]
	public void EscapeOnTheClearPanelLoadsTheMainMenu () {
		MissionManager mm = Scene ("Level_TLC_1", 1);
		Run (1.1f);
		Assert.True (mm.missionClearPanel.activeSelf);
		Engine.Release (KeyCode.Escape);
		// Escape on the clear panel loads "MainMenu 1".
		Assert.Equal ("MainMenu 1", Engine.Step (1 / 30f));
	}

	[Theory]
	[InlineData (true, false)]
	[InlineData (false, true)]
	public void Level5PauseIsRefusedWhileItsCompleterRuns (bool completerOn, bool paused) {
		// A paused scene runs at time scale 0.00001; a refused pause leaves it at 1.
		MissionManager mm = Scene ("Level_TLC_5");
		mm.level5MC_GO.SetActive (completerOn);
		Engine.Release (KeyCode.Escape);
		Engine.Step (1 / 30f);
		Assert.Equal (paused, mm.pausedPanel.activeSelf);
		Assert.Equal (paused ? 0.00001f : 1f, Time.timeScale);
	}
}
