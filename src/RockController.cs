/*
 * Repeatedly drops a set of rocks: each cycle waits startTime, releases every rock under physics,
 * waits cooldownTime, then hides them and puts them back at their start transforms as kinematic
 * bodies.
 */
using UnityEngine;
using System.Collections;

public class RockController : MonoBehaviour {

	public Transform[] rockPosi;
	public GameObject[] rock;
	public float cooldownTime,startTime;

	WaitForSeconds waitTime;
	WaitForSeconds startWait;

	// Use this for initialization
	void Start () {
		waitTime = new WaitForSeconds (cooldownTime);
		setPosition ();

		startWait = new WaitForSeconds (startTime);
		StartCoroutine (StartFallingRock ());
	}

	void setPosition(){
		for (int i = 0; i < rock.Length; i++) {
			// rock[i] pairs with rockPosi[i], so rockPosi needs at least as many entries as rock.
			rock [i].transform.position = rockPosi [i].position;
			rock [i].GetComponent<Rigidbody> ().isKinematic = true;
		}
	}

	IEnumerator StartFallingRock(){
		while (true) {
			yield return startWait;
			for (int i = 0; i < rock.Length; i++) {
				rock [i].SetActive (true);
				rock [i].GetComponent<Rigidbody> ().isKinematic = false;
			}

			yield return waitTime;
			for (int i = 0; i < rock.Length; i++) {
				rock [i].SetActive (false);
			}
			setPosition ();
		}
	}

}
