// Stands in for the ad service's AdsManager, which can't be had here: it shows no ads.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static readonly AdsManager Instance = new AdsManager ();

	public void showBanner () {
	}

	public void hideBanner () {
	}

	public void ShowInterstitail () {
	}
}
