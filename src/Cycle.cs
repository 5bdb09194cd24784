/*
 * Sets up the player's cycle. On start it puts the follow camera close behind and applies the body
 * material chosen on the selection screen. Touching a GameOver-tagged collider plays the crash
 * animation and raises game over two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cycle : MonoBehaviour
{ 
    public RCCCarCamera camera;
    private Animator _animator;
    public Material[] _CycMat;
    public GameObject _body;
    private bool isCrashed;
   
   
    void Start()
    {
        _animator = GetComponent<Animator>();
        camera.distance = 5;
        camera.height = 3;
        // The stored index reads as 0 if never saved, and it must lie within _CycMat.
        _body.GetComponent<Renderer>().material = _CycMat[GameStateManager._instance().getMaterialIndex()];
        
    }

    public void crashAnimation()
    {
        _animator.SetBool("crash",true);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.CompareTag("GameOver") && !isCrashed)
        {
             // Set before starting the coroutine so further GameOver contacts cannot raise the
             // event again.
             isCrashed = true;
             StartCoroutine(waitForAnimation());
        }
    }

    IEnumerator waitForAnimation()
    {
        GetComponent<CycleController.CycleController>().playCrashAnimation();
        yield return new WaitForSeconds(2);
        GameEvents.callEvent(GameState.GameOver,this);
    }
}
