/*
 * Raises the Animate game event when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class UIBoost : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("Player")) {
			GameEvents.callEvent (GameState.Animate, this);
		}
	}
}
