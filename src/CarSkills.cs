using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player car's skills. The two skills chosen on the skill screen (PPC "Skill 1"/"Skill 2",
/// 1 to 8, 0 empty) become the car's weapons, one use each; the canvas's SkillButton fires the
/// first one that has a use left. A liquid bottle turns its drift effects off.
/// </summary>
public class CarSkills : SkillsBase {

	/// <summary>
	/// The car a player's missile chases when its loader handed it none.
	/// </summary>
	public static Transform target;

	/// <summary>
	/// The projectile or shield of each skill, 1 to 8, as the skill screen numbers them.
	/// </summary>
	public Transform[] skillPrefabs = new Transform[8];

	public bool activeLiquidBottle;

	void Start () {
		Transform weapons = new GameObject ("Weapons").transform;
		weapons.SetParent (transform, false);
		foreach (string slot in new[] { "Skill 1", "Skill 2" }) {
			int skill = PPC.GetInt (slot);
			if (skill > 0) {
				Weapon weapon = new GameObject ("Skill" + skill).AddComponent<Weapon> ();
				weapon.transform.SetParent (weapons, false);
				weapon.projectile = skillPrefabs [skill - 1];
				weapon.ammo = 1;
			}
		}
		foreach (Transform t in FindObjectsOfType<Transform> ()) {
			if (t.parent == null && (t.name.Equals ("Canvas(Clone)") || t.name.Equals ("CanvasNew(Clone)"))) {
				t.Find ("SkillButton").GetComponent<Button> ().onClick.AddListener (useSkill);
			}
		}
	}

	/// <summary>
	/// Fires the first chosen skill with a use left: a shield goes on the car, a bottle is dropped
	/// behind it, a homing missile starts on the car, any other projectile leaves from above its nose.
	/// </summary>
	public void useSkill(){
		if (!transform.root.GetComponent<RaceScriptNew> ().getStartRace ()) {
			return;
		}
		foreach (Weapon weapon in GetComponentsInChildren<Weapon> ()) {
			if (weapon.ammo > 0) {
				weapon.ammo--;
				if (weapon.projectile.name == "BubbleForce") {
					Instantiate (weapon.projectile, transform);
				} else if (weapon.projectile.CompareTag ("LiquidBottle")) {
					Instantiate (weapon.projectile, transform.position - transform.forward * 6, transform.rotation);
				} else if (weapon.projectile.GetComponent<FollowSingleMissileScript> () || weapon.projectile.GetComponent<FollowMultipleMissileScript> ()) {
					// A homing missile takes the car nearest where it starts for its shooter: it starts on this car.
					Instantiate (weapon.projectile, transform.position, transform.rotation);
				} else {
					Transform shot = Instantiate (weapon.projectile, transform.position + transform.forward * 3 + Vector3.up, transform.rotation);
					// The rising missile's wind-up is handed the car ahead and this car.
					if (shot.GetComponent<MFollowMissileLoadingScript> ()) {
						shot.GetComponent<MFollowMissileLoadingScript> ().setTarget (transform.root.GetComponent<RaceScriptNew> ().getCarTarget (transform));
						shot.GetComponent<MFollowMissileLoadingScript> ().setCar (transform);
					}
				}
				return;
			}
		}
	}

	public void setLiquidBottle(bool activeLiquidBottle){
		this.activeLiquidBottle = activeLiquidBottle;
	}
}
