using UnityEngine;

/// <summary>
/// One of the car's weapons: what it fires and how many uses it has left.
/// </summary>
public class Weapon : MonoBehaviour {

	public Transform projectile;

	public int ammo;
}
