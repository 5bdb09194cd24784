#define AD_IS_ACTIVE


using UnityEngine;

public class MainScene : Buttons {

	public GameObject MainPnl, ExitPnl;
	public GameObject LevelSelectionPnl;

	UIAC _UIAnimation;

	public int levelComplete;
	public bool deleteValue;
	// Use this for initialization
	void Start () {
		_UIAnimation = GetComponent<UIAC> ();
		UnlockLevel ();
	}

	public override void levelSelection(){}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!GameStateManager._instance ().getRate()) {
				AppAdvisory.VSRATE.RateUsManager.ShowRateUs (!AppAdvisory.VSRATE.RateUsManager.RateUsIsVisible ());
			} 
			else {
				QuitGame ();
			}
		}
	}

	public void BusSelection ()
	{
		_UIAnimation.PlayPnlAnimation (MainPnl, false);
		#if AD_IS_ACTIVE
		try {
			AdsManager.Instance.ShownativeaddsmallTopCentre ();
		} catch (System.Exception e) {
			Debug.Log ("AdsManager.Instance.ShownativeaddsmallTopCentre();===> " + e.Message);
		}
		#endif
	}

	public override void play(int levelnumber)
	{

		#if AD_IS_ACTIVE
		try {
			AdsManager.Instance.ShowInterstitial ();
		} catch (System.Exception e) {
			Debug.Log(e.Message);
		}
		#endif
		gameObject.SetActive (false);
		base.play (levelnumber);
	}

	public override void rateUs (string url)
	{
		base.rateUs (url);
	}

	public void rateUs ()
	{
		AppAdvisory.VSRATE.RateUsManager.ShowRateUs (!AppAdvisory.VSRATE.RateUsManager.RateUsIsVisible ());
	}

	public override void QuitGame ()
	{
		base.QuitGame ();
	}

	public void btnBack(bool isLevelSelection){
		if (isLevelSelection) {
			_UIAnimation.PlayPnlAnimation (LevelSelectionPnl, false);
			_UIAnimation.PlayPnlAnimation (MainPnl, true);
		} else {
			_UIAnimation.PlayPnlAnimation (MainPnl, true);
		}
	}

	void UnlockLevel(){
		int _completeLevel = GameStateManager._instance ().getCompleteLevel ();
		for (int i = 0; i < _completeLevel; i++) {
			LevelSelectionPnl.transform.GetChild (0).GetChild (8 + i).gameObject.SetActive (false);
		}
	}
}
