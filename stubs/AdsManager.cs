// Plain stand-in for the ad service's AdsManager: no ad network is here, so ads only log, and a
// rewarded video grants nothing unless a test's own call has set grantReward.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    /// <summary>Set only by a test's own call; nothing in the game or the example sets it.</summary>
    public bool grantReward;

    public void ShownativeaddsmallTopCentre() => Debug.Log("AdsManager stand-in: no ad network, no native ad shown");
    public void DestroyNativeSmallTopCentre() => Debug.Log("AdsManager stand-in: no ad network, no native ad to remove");
    public void ShowInterstitial() => Debug.Log("AdsManager stand-in: no ad network, no interstitial shown");
    public bool ShowRewardedUnity() => grantReward;
}
