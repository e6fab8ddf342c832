// Stands in for the first-person kit's InputControl, which can't be had here.
using UnityEngine;

public class InputControl : MonoBehaviour {

	public static bool PlayWithGamepad;
	public static bool PlayWithTouchControls;
}
