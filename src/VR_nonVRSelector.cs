using UnityEngine;

public class VR_nonVRSelector : MonoBehaviour {

	// Whether the player plays with the VR controls.
	public static bool isVR_Control;
}
