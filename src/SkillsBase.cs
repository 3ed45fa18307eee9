using UnityEngine;

/// <summary>
/// What the projectiles do to a car, the same for the player's skills and the rivals': the shield
/// keeps the car safe while it carries it, a hit stops the car for skillTime seconds, and the
/// explosion plays where the hit was.
/// </summary>
public abstract class SkillsBase : MonoBehaviour {

	/// <summary>
	/// Played where a projectile hits this car.
	/// </summary>
	public Transform explosion;

	/// <summary>
	/// How long a hit keeps the car stopped, in seconds.
	/// </summary>
	public float skillTime = 3f;

	private float skillTimeLeft;

	protected virtual void FixedUpdate () {
		// A stunned car stays stopped until its skill time is over.
		if (skillTimeLeft > 0) {
			skillTimeLeft -= Time.deltaTime;
			GetComponent<UnityStandardAssets.Vehicles.Car.CarController> ().changeSpeed (0);
		}
	}

	/// <summary>
	/// The shield is up while the car carries it.
	/// </summary>
	public bool isBubbleForce(){
		return transform.Find ("BubbleForce(Clone)") != null;
	}

	/// <summary>
	/// The car was hit: it stays stopped for skillTime seconds.
	/// </summary>
	public void setSkillTimeActive(){
		skillTimeLeft = skillTime;
	}

	public bool getSkillTimeActive(){
		return skillTimeLeft > 0;
	}

	public void playExplosion(Quaternion rotation, Vector3 position){
		Instantiate (explosion, position, rotation);
	}
}
