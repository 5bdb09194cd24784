/*
 * Builds the menu scene for each test and exercises bike browsing with its lock and rewarded-ad
 * unlock, the level-select and main panels, the Escape key with its rate prompt, and two timed UI
 * animations. Tests that cross into another scene reset PlayerLoop and build that scene again, so
 * they check what was saved in PlayerPrefs rather than what was held in memory. Times are checked
 * by running the loop to points just before or after each expected change.
 */
using System;
using AppAdvisory.VSRATE;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu scene: bike selection, main menu, title animation and boost button pulse.</summary>
public class MenuTests : SceneTest
{
    private readonly Menu menu;

    public MenuTests() => menu = Scenes.BuildMenu();

    /// <summary>
    /// A locked bike shows the lock image and the video-ad button and hides OK. An unlocked bike
    /// shows only OK.
    /// </summary>
    private void AssertShows(Menu shown, bool unlocked)
    {
        Assert.Equal(!unlocked, shown.lockImage.enabled);
        Assert.Equal(!unlocked, shown.videoAdButton.activeSelf);
        Assert.Equal(unlocked, shown.okButton.activeSelf);
    }

    [Fact]
    public void BikeSelectionShowsLocksOffersTheAdAndSelectsTheRidersSkin()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        // Bike 0 is open from the start, and the camera sits at its position.
        AssertShows(menu, true);
        Near(menu.bikePositions[0].position, menu.camera.transform.position);

        menu.busSelection.BtnRight();
        PlayerLoop.Run(PlayerLoop.frameTime);
        AssertShows(menu, false);
        // After one frame the camera has covered 3% of the way from bike 0 to bike 1, so it moves
        // by interpolation rather than jumping.
        Near(Vector3.Lerp(menu.bikePositions[0].position, menu.bikePositions[1].position, .03f), menu.camera.transform.position);

        menu.busSelection.ShowVidoeAds();
        Assert.True(menu.adPnl.activeSelf);
        // With grantReward false, as SceneTest sets it, the ad panel opens but no bike is added to
        // the unlocked list.
        Assert.Empty(BusData._BusInstance.getUnlockBus());
        menu.busSelection.btnOK();
        Assert.False(menu.adPnl.activeSelf);

        menu.busSelection.BtnSelect();
        Assert.True(menu.levelPnl.activeSelf);
        // A fresh level built after a loop reset wears skins[1], so selecting bike 1 saved its
        // index.
        PlayerLoop.Reset();
        Level level = Scenes.BuildLevel();
        PlayerLoop.Run(PlayerLoop.frameTime);
        Assert.Same(level.skins[1], level.rider.material);
    }

    [Fact]
    public void BrowsingWrapsAtBothEnds()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        menu.busSelection.BtnLeft();
        // Eight seconds lets the camera settle. Left from bike 0 wraps to bike 2, and Right from
        // bike 2 wraps back to 0.
        PlayerLoop.Run(8);
        Near(menu.bikePositions[2].position, menu.camera.transform.position);
        menu.busSelection.BtnRight();
        PlayerLoop.Run(8);
        Near(menu.bikePositions[0].position, menu.camera.transform.position);
    }

    [Fact]
    public void AGrantedUnlockShowsOkAndOutlastsANewBikeSelection()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        menu.busSelection.BtnRight();
        AdsManager.Instance.grantReward = true;
        menu.busSelection.ShowVidoeAds();
        PlayerLoop.Run(PlayerLoop.frameTime);
        // The granted reward unlocks bike 1 within one frame. The rebuilt menu below still shows
        // it unlocked, so the unlock persists.
        Assert.Equal(new[] { 1 }, BusData._BusInstance.getUnlockBus());
        AssertShows(menu, true);

        PlayerLoop.Reset();
        Menu again = Scenes.BuildMenu();
        PlayerLoop.Run(PlayerLoop.frameTime);
        again.busSelection.BtnRight();
        PlayerLoop.Run(PlayerLoop.frameTime);
        AssertShows(again, true);
    }

    [Fact]
    public void MainMenuUnlocksLevelsSwitchesPanelsAndPlays()
    {
        GameStateManager._instance().LevelCompleted(2);
        PlayerLoop.Run(PlayerLoop.frameTime);
        // The level panel's first child holds the lock overlays. After level 2 is completed, the
        // locks at indices 8 and 9 are hidden and the one at 10 still shows.
        Transform locks = menu.levelPnl.transform.GetChild(0);
        Assert.False(locks.GetChild(8).gameObject.activeSelf);
        Assert.False(locks.GetChild(9).gameObject.activeSelf);
        Assert.True(locks.GetChild(10).gameObject.activeSelf);

        menu.mainScene.BusSelection();
        Assert.False(menu.mainPnl.activeSelf);
        menu.levelPnl.SetActive(true);
        // btnBack(true) leaves the level panel for the main panel.
        menu.mainScene.btnBack(true);
        Assert.False(menu.levelPnl.activeSelf);
        Assert.True(menu.mainPnl.activeSelf);

        menu.mainScene.play(3);
        Assert.False(menu.root.activeSelf);
        Assert.Equal(3, GameStateManager._instance().getCurrentLevel());
        // play hides the menu root, saves the chosen level and switches to build index 1, the
        // level scene.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapeShowsTheRatePopUpUntilRatedThenQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed before the asserts, so a failed assert cannot leave it attached
        // to the static event.
        Application.quitting += onQuit;
        PlayerLoop.Run(PlayerLoop.frameTime);
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Run(0.1f);
        Assert.True(RateUsManager.RateUsIsVisible());
        // Called with no address, rateUs only closes the prompt. With an address it opens that
        // address and counts as rated, so the next Escape quits without a prompt.
        menu.mainScene.rateUs();
        Assert.False(RateUsManager.RateUsIsVisible());

        menu.mainScene.rateUs("https://rate.example/app");
        Assert.Equal("https://rate.example/app", Application.openedURL);
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Run(PlayerLoop.frameTime);
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.False(RateUsManager.RateUsIsVisible());
    }

    [Fact]
    public void TitleAnimatesOnItsTimeline()
    {
        Transform title = menu.titleBG.transform;
        // By 1.1 s the background is opaque at full scale. Text 1 is in by 3.1 s while text 2
        // waits until 5.1 s, and the spin starts between 5.1 and 7.0 s. By 11.1 s all three images
        // have faded out at ten times scale, with the title back at the origin.
        PlayerLoop.Run(1.1f);
        Assert.Equal(1, menu.titleBG.color.a);
        Near(Vector3.one, title.localScale);
        PlayerLoop.Run(2);
        Assert.Equal(1, menu.txt1.color.a);
        Assert.Equal(0, menu.txt2.color.a);
        PlayerLoop.Run(2);
        Assert.Equal(1, menu.txt2.color.a);
        Assert.Equal(0, title.localEulerAngles.z);
        PlayerLoop.Run(1.9f);
        Assert.True(title.localEulerAngles.z > 0);

        PlayerLoop.Run(4.1f);
        foreach (var image in new[] { menu.titleBG, menu.txt1, menu.txt2 })
        {
            Assert.Equal(0, image.color.a);
            Near(Vector3.one * 10, image.transform.localScale);
        }
        Near(Vector3.zero, title.localPosition);
        float spin = title.localEulerAngles.z;
        // The spin has stopped: one more second leaves the angle unchanged.
        PlayerLoop.Run(1);
        Assert.Equal(spin, title.localEulerAngles.z);
    }

    [Fact]
    public void BoostButtonPulsesTenLegsThenRests()
    {
        Transform button = menu.boostButton.transform;
        // Each leg is half a second: up to 1.2 at 0.5 s and back to 1 at 1.0 s. The ninth leg
        // peaks again at 4.5 s and the tenth ends at 5.0 s. At 5.5 s the scale is still 1, so the
        // pulse has stopped.
        PlayerLoop.Run(0.5f);
        Assert.Equal(1.2f, button.localScale.x, 0.001f);
        PlayerLoop.Run(0.5f);
        Assert.Equal(1, button.localScale.x, 0.001f);
        PlayerLoop.Run(3.5f);
        Assert.Equal(1.2f, button.localScale.x, 0.001f);
        PlayerLoop.Run(1);
        Near(Vector3.one, button.localScale);
    }
}
