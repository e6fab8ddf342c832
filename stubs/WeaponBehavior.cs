// Stands in for the first-person kit's WeaponBehavior, which can't be had here.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {

	public int bulletsLeft;
	public int ammo;
}
