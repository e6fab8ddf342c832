// Stands in for the first-person kit's PlayerWeapons, which can't be had here.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {

	public int currentWeapon;
	public GameObject[] weaponOrder;
}
