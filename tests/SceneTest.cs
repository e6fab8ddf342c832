using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Puts back what a fresh install and the other scripts of the game would leave.
public abstract class SceneTest {

	protected SceneTest () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
		InputControl.PlayWithGamepad = false;
		InputControl.PlayWithTouchControls = false;
		VR_nonVRSelector.isVR_Control = false;
		OpenPrisonerDoor.RefugeesFree = false;
		PrioritizedRewardedVideo_DailyReward.willYouWatchAD = false;
	}

	// Runs frames of 1/30 s for the given time and returns the scene that a load opens, if any.
	protected static string Run (float seconds) {
		for (int frame = 0; frame < seconds * 30 - 0.01f; frame++) {
			string loaded = Engine.Step (1 / 30f);
			if (loaded != null)
				return loaded;
		}
		return null;
	}
}
