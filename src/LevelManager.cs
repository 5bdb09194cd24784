/*
 * Shows the child of this object indexed by the current level and, via SetPosition, moves a
 * vehicle to the position entry with that same index.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public Transform[] position;

	void Start () {
		transform.GetChild (GameStateManager._instance ().getCurrentLevel ()).gameObject.SetActive (true);

	}

	//================================ if scene has multiple car position
	public void SetPosition(GameObject _vehicle){
		_vehicle.transform.position = position [GameStateManager._instance ().getCurrentLevel ()].position;
		_vehicle.transform.rotation = position [GameStateManager._instance ().getCurrentLevel ()].rotation;
	}
}
