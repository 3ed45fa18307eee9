using UnityEngine;

/// <summary>
/// The car's weapons, its children with a Weapon: an ammo pickup refills them.
/// </summary>
public class WeaponManager : MonoBehaviour {

	/// <summary>
	/// Adds amount uses to the weapon of that name, or to every weapon when the name is null.
	/// </summary>
	public void Refill(string weaponName, int amount){
		foreach (Weapon weapon in GetComponentsInChildren<Weapon> (true)) {
			if (weaponName == null || weapon.name == weaponName) {
				weapon.ammo += amount;
			}
		}
	}
}
