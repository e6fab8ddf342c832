// Stands in for the ad service's rewarded video, which can't be had here: no video is offered, so
// willYouWatchAD stays false unless a test sets it.
using UnityEngine;

public class PrioritizedRewardedVideo_DailyReward : MonoBehaviour {

	public static bool willYouWatchAD;
}
