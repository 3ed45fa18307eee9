/*
 * Reacts when this trigger, tagged ColliderTriggerCar, is entered by a ball, smoke or a liquid
 * bottle. The car object two levels above this trigger is the one affected.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderTriggerScript : MonoBehaviour {

	Transform car;

	public Transform coughSound;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag.Equals ("Ball") && transform.gameObject.tag.Equals ("ColliderTriggerCar")) {
			transform.parent.parent.GetComponent<CarRace> ().animationCrash ();
		}else if(other.gameObject.tag.Equals("Smoke") && transform.gameObject.tag.Equals("ColliderTriggerCar")){
			if (RaceScriptNew.isPlayerCar (transform.parent.parent.name)) {
				// Searches every Transform for a root canvas with either clone name and stops at
				// the first match. This runs only for the player's car.
				Transform[] allChildren = FindObjectsOfType<Transform>();
				foreach (Transform child in allChildren) {
					if (child.parent == null) {
						if (child.name.Equals ("CanvasNew(Clone)") || child.name.Equals("Canvas(Clone)")) {
							child.Find ("SmokeEffect").gameObject.SetActive (true);
							break;
						}
					}
				}
				Instantiate(coughSound);
			}
		}else if(other.gameObject.tag.Equals("LiquidBottle") && transform.gameObject.tag.Equals("ColliderTriggerCar")){
			// A car has either CarSkills or AICarSkills, and the other one is used as the
			// fallback. The bottle is destroyed two seconds later.
			if (transform.parent.parent.GetComponent<CarSkills> ()) {
				transform.parent.parent.GetComponent<CarSkills>().setLiquidBottle (true);
			} else {
				transform.parent.parent.GetComponent<AICarSkills>().setLiquidBottle (true);
			}
			Destroy (other.gameObject, 2);
		}
	}
}
