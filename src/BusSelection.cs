/*
 * Runs a bus selection screen. The left and right buttons step a wrapping index, and on each fixed
 * step the camera glides toward that index's position while the lock image and OK or video-ad
 * buttons show whether that bus is unlocked. Unlock status comes from BusData's list of unlocked
 * ids, matched against each entry's id. Selecting stores the index as the material index, and a
 * successful rewarded ad unlocks the bus under the current index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BusSelection : MonoBehaviour
{
    /// <summary>
    /// Camera stops, indexed in step with _busDetail, so both arrays need at least as many entries
    /// as the index can reach.
    /// </summary>
    public Transform[] postion;
    public Camera mainCamera;

    private bool isLeft;
    private bool isRight;

    public busDetail[] _busDetail;

    public GameObject adPnl;


    private int index;

    private UIAC _UIAnimation;

    public Image Lock;

    public GameObject OKbutton;
    public GameObject VideoAdButton;
    
    void Start()
    {
        index = 0;
        unlockBus();
        BusState(index);
        mainCamera.transform.position = postion[index].position;
        _UIAnimation = GetComponentInParent<UIAC>();
    }

    void unlockBus()
    {
        List<int> list = BusData._BusInstance.getUnlockBus();
        foreach (var item in _busDetail)
        {
            // Only sets flags to true, so calling this again after a new unlock adds to earlier
            // results without clearing any.
            if (list.Contains(item.id))
            {
                item.isUnlock = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (isLeft)
        {
            // Each fixed step moves the camera 3% of the remaining distance, so it eases in and
            // keeps moving as long as the flag stays set.
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, postion[index].position, .03f);
            BusState(index);
        }


        if (isRight)
        {
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, postion[index].position, .03f);
            BusState(index);
        }
    }


    void BusState(int index)
    {
        if (!_busDetail[index].isUnlock)
        {
            Lock.enabled = true;
            VideoAdButton.SetActive(true);
            OKbutton.SetActive(false);
        }else if (_busDetail[index].isUnlock)
        {
            Lock.enabled = false;
            VideoAdButton.SetActive(false);
            OKbutton.SetActive(true);
        }
    }
    public void BtnLeft()
    {
        // Wraps to the last stop, for example index 0 with four positions becomes 3.
        index = index == 0 ? postion.Length - 1 : index - 1;
        isLeft = true;
       
    }

    public void BtnRight()
    {
        index = index == postion.Length - 1 ? 0 : index + 1;

        isRight = true;
       
    }


    public void BtnSelect()
    {
        // The bus index doubles as the material index that Cycle reads when the ride starts.
        GameStateManager._instance().setMaterialIndex(index);
        // Animates the root's third child, found by hierarchy order rather than a reference.
        _UIAnimation.PlayPnlAnimation(transform.root.GetChild(2).gameObject, true);

        try
        {
            AdsManager.Instance.DestroyNativeSmallTopCentre();
        }
        catch (Exception)
        {
            
        }
        
    }


    public void ShowVidoeAds()
    {
        if (AdsManager.Instance.ShowRewardedUnity())
        {
            Debug.Log("Bus Unlock ==> "+ index);
            // Passes the screen index as the bus id, so unlockBus only matches it when an entry's
            // id equals its index.
            BusData._BusInstance.unlockBus(index);
            unlockBus();
            BusState(index);
        }
        else
        {
            // When no rewarded ad can be shown, opens the ad panel instead; btnOK closes it.
            _UIAnimation.PlayPnlAnimation(adPnl, true);
        }
    }

    public void btnOK()
    {
        _UIAnimation.PlayPnlAnimation(adPnl, false);
    }
}
