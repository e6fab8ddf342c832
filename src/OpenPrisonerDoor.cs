using UnityEngine;

public class OpenPrisonerDoor : MonoBehaviour {

	// Whether the prisoners' door is open; level 1 clears only then.
	public static bool RefugeesFree;
}
