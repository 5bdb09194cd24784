/*
 * Builds the level scene fresh for each test, drives it with PlayerLoop time, and checks crashes,
 * the boost pad, the finish, falling rocks, the saved skin and the level start against the
 * GameState events that SceneTest records. Each test first runs one frame so that start-up,
 * including reading the saves, has happened. It then sends collision or trigger messages by name,
 * as the physics engine would. Each event is timed by running the loop to just before and just
 * after the expected moment.
 */
using Example;
using UnityEngine;
using Xunit;

/// <summary>The level's objects in scene 1: crashes, finish line, boost pad, rocks, rider skin and start point.</summary>
public class LevelTests : SceneTest
{
    private readonly Level level;

    /// <summary>
    /// xUnit constructs the class once per test, after SceneTest has cleared the scene and the
    /// saves, so every test gets a new level.
    /// </summary>
    public LevelTests() => level = Scenes.BuildLevel();

    private Rigidbody barrelBody => level.barrel.GetComponent<Rigidbody>();

    /// <summary>
    /// Delivers OnCollisionEnter to the barrel as if the given collider struck it at the barrel's
    /// own position. Which collider is passed decides whether anything reacts.
    /// </summary>
    private void HitBarrel(Collider by) =>
        level.barrel.gameObject.SendMessage("OnCollisionEnter", new Collision(by, level.barrel.transform.position));

    [Fact]
    public void BarrelCrashEndsTheGameTwoScaledSecondsLater()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        HitBarrel(level.capsule);
        Assert.Equal(new Vector3(0, 0, 1000), barrelBody.velocity);
        Assert.False(level.capsule.enabled);
        // Half time scale is why the game-over window below is 3.9 to 4.1 seconds of loop time:
        // two seconds of game time at 0.5.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(level.animator.GetBool("crash"));
        Assert.Equal(1, level.audio.pitch);
        PlayerLoop.Run(3.9f);
        Assert.Empty(events);
        PlayerLoop.Run(0.2f);
        Assert.Equal(new[] { GameState.GameOver }, events);
    }

    [Fact]
    public void ASecondBarrelHitDoesNothingMore()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        HitBarrel(level.capsule);
        // The second hit must neither relaunch the barrel nor schedule a second GameOver. Ten
        // seconds is well past the four-second delay.
        HitBarrel(level.capsule);
        PlayerLoop.Run(10);
        Assert.Equal(new Vector3(0, 0, 1000), barrelBody.velocity);
        Assert.Equal(new[] { GameState.GameOver }, events);
    }

    [Fact]
    public void ObstacleCrashEndsTheGameTwoSecondsLater()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        level.player.SendMessage("OnCollisionEnter", new Collision(level.obstacle, level.obstacle.transform.position));
        Assert.True(level.animator.GetBool("crash"));
        // The time scale is not changed here, so the window is 1.9 to 2.1 seconds.
        PlayerLoop.Run(1.9f);
        Assert.Empty(events);
        PlayerLoop.Run(0.2f);
        Assert.Equal(new[] { GameState.GameOver }, events);
    }

    [Fact]
    public void BoostPadRaisesAnimateForThePlayer()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        level.boostPad.gameObject.SendMessage("OnTriggerEnter", level.capsule);
        Assert.Equal(new[] { GameState.Animate }, events);
    }

    [Fact]
    public void OtherTagsNeitherCrashNorBoost()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        // The obstacle's collider against the barrel and the boost pad, and the barrel's collider
        // against the player, are all ignored. Only the capsule-on-barrel, capsule-on-pad and
        // obstacle-on-player pairings react.
        HitBarrel(level.obstacle);
        level.boostPad.gameObject.SendMessage("OnTriggerEnter", level.obstacle);
        level.player.SendMessage("OnCollisionEnter", new Collision(level.barrel.GetComponent<Collider>(), Vector3.zero));
        PlayerLoop.Run(3);
        Assert.Empty(events);
        Assert.False(level.animator.GetBool("crash"));
        Assert.Equal(Vector3.zero, barrelBody.velocity);
    }

    [Fact]
    public void FinishLineCelebratesThenWinsAfterTwoAndAHalfSeconds()
    {
        PlayerLoop.Run(PlayerLoop.frameTime);
        level.body.velocity = new Vector3(0, 0, 8);
        level.finish.gameObject.SendMessage("OnTriggerEnter", level.capsule);
        // The firework is instantiated as the spawn point's first child, hence Unity's "(Clone)"
        // name suffix.
        Assert.Equal("Firework(Clone)", level.finish._spawnPoint.GetChild(0).gameObject.name);
        Assert.True(level.animator.GetBool("Win"));
        Assert.Equal(Vector3.zero, level.body.velocity);
        Assert.False(level.capsule.enabled);
        // The camera is retargeted from the car to the finish line and pulled back to distance 10
        // and height 5, against 5 and 3 during the ride.
        Assert.Same(level.finish.transform, level.camera.playerCar);
        Near(level.finish._cameraPos.position, level.camera.transform.position);
        Assert.Equal(10, level.camera.distance);
        Assert.Equal(5, level.camera.height);
        PlayerLoop.Run(2.4f);
        // The body stays non-kinematic until the win is raised between 2.4 and 2.6 seconds, and
        // both changes land in the same step.
        Assert.False(level.body.isKinematic);
        Assert.Empty(events);
        PlayerLoop.Run(0.2f);
        Assert.True(level.body.isKinematic);
        Assert.Equal(new[] { GameState.GameWin }, events);
    }

    [Fact]
    public void RocksDropAfterTheStartDelayAndAgainAfterTheCooldown()
    {
        GameObject rock = level.rocks.rock[1];
        // A held rock is inactive, kinematic and parked at its matching rockPosi point.
        void AssertHeldAtItsPoint()
        {
            Assert.False(rock.activeSelf);
            Near(level.rocks.rockPosi[1].position, rock.transform.position);
            Assert.True(rock.GetComponent<Rigidbody>().isKinematic);
        }
        PlayerLoop.Run(PlayerLoop.frameTime);
        AssertHeldAtItsPoint();
        PlayerLoop.Run(2.9f);
        Assert.False(rock.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.True(rock.activeSelf);
        Assert.False(rock.GetComponent<Rigidbody>().isKinematic);
        // Moving the fallen rock away shows that the reset puts it back at its point rather than
        // leaving it where it fell.
        rock.transform.position = Vector3.zero;
        PlayerLoop.Run(2);
        AssertHeldAtItsPoint();
        // The second drop comes between 7.9 and 8.1 seconds of loop time, against 2.9 to 3.1 for
        // the first, so the drops are about five seconds apart.
        PlayerLoop.Run(2.8f);
        Assert.False(rock.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.True(rock.activeSelf);
    }

    [Fact]
    public void RiderWearsTheSavedSkin()
    {
        // The index is saved before the first frame, so level start-up reads it.
        GameStateManager._instance().setMaterialIndex(2);
        PlayerLoop.Run(PlayerLoop.frameTime);
        Assert.Same(level.skins[2], level.rider.material);
        Assert.Equal(5, level.camera.distance);
        Assert.Equal(3, level.camera.height);
    }

    [Fact]
    public void LoadsTheCurrentLevelAndPutsTheRiderAtItsStart()
    {
        GameStateManager._instance().currentLevel(3);
        PlayerLoop.Run(PlayerLoop.frameTime);
        Transform levels = level.levelManager.transform;
        // Only the child at the saved level index is active, and every other level object is
        // turned off.
        for (int i = 0; i < levels.childCount; i++)
            Assert.Equal(i == 3, levels.GetChild(i).gameObject.activeSelf);
        // SetPosition copies both the position and the rotation of position[3] onto the player.
        level.levelManager.SetPosition(level.player);
        Near(level.levelManager.position[3].position, level.player.transform.position);
        Assert.Equal(level.levelManager.position[3].rotation, level.player.transform.rotation);
    }
}
