/*
 * Pulses the boost button toward scale 1.2 and back in ten half-second yoyo loops, about five
 * seconds in all.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DOTweenTest : MonoBehaviour
{

    public Image boostBnt;
    void Start()
    {

        boostBnt.rectTransform.DOScale(1.2f, .5f).SetEase(Ease.Linear).SetLoops(10,LoopType.Yoyo).SetAutoKill(false);

    }
    void Update()
    {
        
    }
}
