/*
 * Ends a run when the player enters the trigger. It spawns fireworks, starts the win animation and
 * disables the player's capsule collider, then moves the player's camera to a fixed point aimed at
 * the finish. After 2.5 seconds it makes the player kinematic and raises the win event.
 */
using System.Collections;
using System.Collections.Generic;
using CycleController;
using UnityEngine;

public class FinishLine : MonoBehaviour
{
    public GameObject fireWork;
    public Transform _spawnPoint;
    public Transform _cameraPos;
    public Transform lookme;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
       // Spawned as a child of the spawn point, so it follows that transform.
       Instantiate(fireWork,_spawnPoint);
            other.gameObject.GetComponent<CycleController.CycleController>().winAnimation();
            other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
            Cycle _player = other.gameObject.GetComponent<Cycle>();
            // Retargets the follow camera from the player to this finish line.
            _player.camera.playerCar = transform;
            _player.camera.transform.position = _cameraPos.position;
            _player.camera.transform.LookAt(lookme);
            _player.camera.distance = 10;
            _player.camera.height = 5;
            
            
            StartCoroutine(waitForAnimation(other));
        }
    }

    IEnumerator waitForAnimation(Collider other)
    {
        // The delay lets the win animation play before the player's physics is frozen and the win
        // event fires.
        yield return new WaitForSeconds(2.5f);
        other.gameObject.GetComponent<CycleController.CycleController>().setKinematicTrue();
        GameEvents.callEvent(GameState.GameWin,this);
        
    }
   
}
