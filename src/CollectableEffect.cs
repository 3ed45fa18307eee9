using UnityEngine;

/// <summary>
/// A pickup on the track. The first car that touches it gets its effect through Hit; the effect
/// ends the pickup with PreFinish once it is done.
/// </summary>
public abstract class CollectableEffect : MonoBehaviour {

	public enum CollectableType { Ammo, PowerUp }

	private bool taken;

	public abstract CollectableType GetCollectableType();

	public abstract void Hit(GameObject car);

	void OnTriggerEnter(Collider other){
		UnityStandardAssets.Vehicles.Car.CarController car = other.GetComponentInParent<UnityStandardAssets.Vehicles.Car.CarController> ();
		if (!taken && car != null) {
			taken = true;
			Hit (car.gameObject);
		}
	}

	/// <summary>
	/// The pickup is used up and goes away.
	/// </summary>
	protected void PreFinish(){
		Destroy (gameObject);
	}
}
