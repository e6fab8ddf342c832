/*
 * Scene tests that each open a named scene, attach one script to a new object, set input or saved
 * preferences, move play forward with Run or Engine.Step, and then assert on vectors, positions,
 * text and active flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallScriptTests : SceneTest {

	[Fact]
	public void CalibratedTiltIsTheRawTiltLessTheOneSaved () {
		Engine.Open ("Calibration");
		new GameObject ("calibrator").AddComponent<AccelerometerCalibrator> ();
		Input.acceleration = new Vector3 (1, 2, 3);
		Run (0.1f);
		// Nothing has been saved yet, so the calibrated value equals the raw tilt.
		Assert.Equal (new Vector3 (1, 2, 3), AccelerometerCalibrator.CalliberatedInput);
		AccelerometerCalibrator.Calliberate ();
		Input.acceleration = new Vector3 (2, 2, 3);
		Run (0.1f);
		// Raw (2,2,3) less the saved (1,2,3) gives (1,0,0).
		Assert.Equal (new Vector3 (1, 0, 0), AccelerometerCalibrator.CalliberatedInput);
	}

	[Fact]
	public void ErrorMessageShowsForFourSeconds () {
		Engine.Open ("Menu");
		GameObject box = new GameObject ("error");
		ErrorMessageHandler handler = box.AddComponent<ErrorMessageHandler> ();
		handler.m_ErrorText = box.AddComponent<Text> ();
		Run (0.1f);
		// The box is expected to be hidden once the handler has run, before any message is set.
		Assert.False (box.activeSelf);
		handler.SetErrorMessage ("No connection");
		Assert.True (box.activeSelf);
		Assert.Equal ("No connection", handler.m_ErrorText.text);
		// Time is counted from SetErrorMessage: it is still shown at 3.9 s and hidden at 4.1 s,
		// which brackets four seconds.
		Run (3.9f);
		Assert.True (box.activeSelf);
		Run (0.2f);
		Assert.False (box.activeSelf);
	}

	[Theory]
	[InlineData (1, true, false)]
	[InlineData (null, false, true)]
	[InlineData (2, true, true)]
	public void GameOverPanelFollowsTheSavedResult (int? isGameOver, bool gameOverShown, bool completeShown) {
		Engine.Open ("GameOver");
		GameOverScript script = new GameObject ("script").AddComponent<GameOverScript> ();
		script.gameOverPanel = new GameObject ("gameOverPanel");
		script.levelCompletePanel = new GameObject ("levelCompletePanel");
		// For the null case the key is left unset, and that case expects only the complete panel
		// to show. A value of 2 expects both panels.
		if (isGameOver.HasValue)
			PlayerPrefs.SetInt ("isGameOver", isGameOver.Value);
		Run (0.1f);
		Assert.Equal (gameOverShown, script.gameOverPanel.activeSelf);
		Assert.Equal (completeShown, script.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void LerpedXTravelsFromMinimumToMaximum () {
		Engine.Open ("Lerp");
		testeeee script = new GameObject ("lerp").AddComponent<testeeee> ();
		Engine.Step (1 / 30f);
		// After a single 1/30 s step, x should lie between the minimum 10 and the maximum 20.
		Assert.InRange (script.transform.position.x, 10f, 20f);
		Run (0.3f);
		Assert.Equal (20f, script.transform.position.x);
	}

	[Fact]
	public void BodyMovesAtUnitSpeedAndIsKinematicForThreeTenthsOfASecond () {
		Engine.Open ("Physics");
		GameObject ball = new GameObject ("ball");
		Rigidbody body = ball.AddComponent<Rigidbody> ();
		velocityMinimizer script = ball.AddComponent<velocityMinimizer> ();
		body.velocity = new Vector3 (3, 4, 0);
		Engine.Step (1 / 30f);
		// (3,4,0) has length 5, and scaling it to length 1 gives (0.6,0.8,0).
		Assert.Equal (new Vector3 (0.6f, 0.8f, 0), body.velocity);
		// MonoBehaviour.Invoke schedules the method named off with a zero delay.
		script.Invoke ("off", 0);
		Run (0.1f);
		Assert.True (body.isKinematic);
		// The body is kinematic at 0.1 s and no longer kinematic at 0.4 s, which brackets three
		// tenths of a second.
		Run (0.3f);
		Assert.False (body.isKinematic);
	}
}
