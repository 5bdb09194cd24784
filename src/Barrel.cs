/*
 * When the player first hits the barrel, it is knocked forward, the player's capsule collider is
 * disabled, time runs at half speed and the crash animation plays. A coroutine then raises the
 * game-over event.
 */
using System.Collections;
using System.Collections.Generic;
using CycleController;
using UnityEngine;

public class Barrel : MonoBehaviour
{
    private bool isHit;
    private Rigidbody _rigidbody;
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player") && !isHit)
        {
             
             _rigidbody.AddForceAtPosition(Vector3.forward*1000,collision.contacts[0].point,ForceMode.Impulse);
             collision.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;
             Time.timeScale = .5f;
             collision.collider.GetComponent<CycleController.CycleController>().playCrashAnimation();
             // Set after the reactions so later contacts with the player are ignored.
             isHit = true;
             StartCoroutine(resetTime());
             
        }
    }

    IEnumerator resetTime()
    {
        // WaitForSeconds counts scaled time, so at timeScale 0.5 this lasts about four real
        // seconds.
        yield return new WaitForSeconds(2);
        GameEvents.callEvent(GameState.GameOver,this);
    }
    
}
