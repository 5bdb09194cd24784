/*
 * Starts the level scene with one frame run, then drives the rider through its touch buttons, the
 * Horizontal axis and directly set wheel and body values. It reads back wheel torques, steer
 * angle, body velocity and animator flags. Wheel speed in km/h is rpm times 2π times 0.35 times 60
 * / 1000, and that speed feeds both the brake torque and the 20 km/h limit.
 */
using Example;
using UnityEngine;
using Xunit;

/// <summary>The rider's controller and its touch buttons, started in the level scene.</summary>
public class RideTests : SceneTest
{
    private readonly Level level;

    public RideTests()
    {
        level = Scenes.BuildLevel();
        // The constructor runs the first frame, so every test starts from idle with full brakes.
        PlayerLoop.Run(PlayerLoop.frameTime);
    }

    [Fact]
    public void RidesOffFromAFullBrake()
    {
        // Idle holds a brake torque of 50 on both wheels.
        Assert.Equal(50, level.backWheel.brakeTorque);
        Assert.Equal(50, level.frontWheel.brakeTorque);
        Assert.True(level.animator.GetBool("onIdle"));

        level.race.OnPointerDown(null);
        PlayerLoop.Run(0.5f);

        // Throttle drives only the back wheel, with 100, and releases its brake.
        Assert.Equal(100, level.backWheel.motorTorque);
        Assert.Equal(0, level.frontWheel.motorTorque);
        Assert.Equal(0, level.backWheel.brakeTorque);
        Assert.True(level.body.velocity.z >= 0.5f);
    }

    [Fact]
    public void TouchButtonRampsInAndOutAtItsSensitivity()
    {
        level.race.OnPointerDown(null);
        PlayerLoop.Run(0.1f);
        // Input climbs 0.5 in 0.1 s, a rate of 5 per second, and clamps at 1. On release it falls
        // at the same rate to 0.
        Assert.Equal(0.5f, level.race.input, 0.001f);
        PlayerLoop.Run(0.2f);
        Assert.Equal(1, level.race.input);
        level.race.OnPointerUp(null);
        PlayerLoop.Run(0.1f);
        Assert.Equal(0.5f, level.race.input, 0.001f);
        PlayerLoop.Run(0.2f);
        Assert.Equal(0, level.race.input);
    }

    [Fact]
    public void BrakeTorqueFollowsTheBackWheelSpeed()
    {
        level.backWheel.rpm = 100;
        level.brake.OnPointerDown(null);
        PlayerLoop.Run(0.1f);
        // At 100 rpm the back wheel runs about 13.19 km/h, so the expected torque is 50 × 13.19,
        // about 659.7.
        Assert.Equal(50 * 2 * Mathf.PI * 100 * 0.35f * 60 / 1000, level.backWheel.brakeTorque, 0.01f);
    }

    [Fact]
    public void BoostPushesOnlyUnderTenMetresASecond()
    {
        level.boost.OnPointerDown(null);
        level.body.velocity = new Vector3(0, 0, 12);
        PlayerLoop.Run(0.1f);
        // At 12 m/s the boost adds nothing, though the motor still gets 100. At 5 m/s it speeds
        // the body up.
        Assert.Equal(12, level.body.velocity.z);
        Assert.Equal(100, level.backWheel.motorTorque);
        level.body.velocity = new Vector3(0, 0, 5);
        PlayerLoop.Run(0.1f);
        Assert.True(level.body.velocity.z > 5);
    }

    [Fact]
    public void AtMaxSpeedTheMotorStopsAndTheFullBrakeHolds()
    {
        level.race.OnPointerDown(null);
        level.backWheel.rpm = 148.5f;   // 19.6 km/h, rounded to the limit of 20
        PlayerLoop.Run(0.5f);
        // At the limit the motor is cut and the idle brakes of 50 return on both wheels.
        Assert.Equal(0, level.backWheel.motorTorque);
        Assert.Equal(50, level.backWheel.brakeTorque);
        Assert.Equal(50, level.frontWheel.brakeTorque);
    }

    [Fact]
    public void TouchSteersRightMinusLeftFromTheSpeedLerp()
    {
        level.body.velocity = new Vector3(0, 0, 5);   // 18 km/h of MaxSpeed 20
        level.right.OnPointerDown(null);
        PlayerLoop.Run(0.5f);
        // At 18 km/h a right touch gives 12 degrees. Pressing left as well cancels it to 0 and
        // clears both turn flags.
        Assert.Equal(12, level.frontWheel.steerAngle, 0.001f);
        Assert.True(level.animator.GetBool("rightTurn"));
        level.left.OnPointerDown(null);
        PlayerLoop.Run(0.5f);
        Assert.Equal(0, level.frontWheel.steerAngle);
        Assert.False(level.animator.GetBool("rightTurn") || level.animator.GetBool("leftTurn"));
    }

    [Fact]
    public void KeysSteerByTheHorizontalAxisPastHalfADegree()
    {
        level.controller.isMobile = false;
        Input.SetAxis("Horizontal", -0.5f);
        PlayerLoop.Run(PlayerLoop.frameTime);
        // Off mobile, the angle is the axis value times 30. -0.5 gives -15, while 0.01 gives 0.3,
        // which is too small to set a turn flag.
        Assert.Equal(-15, level.frontWheel.steerAngle);
        Assert.True(level.animator.GetBool("leftTurn"));
        Input.SetAxis("Horizontal", 0.01f);
        PlayerLoop.Run(PlayerLoop.frameTime);
        Assert.Equal(0.3f, level.frontWheel.steerAngle, 0.001f);
        Assert.False(level.animator.GetBool("leftTurn") || level.animator.GetBool("rightTurn"));
    }

    [Fact]
    public void RollIsLimitedToTwentyDegreesAndFrozenWhenUpright()
    {
        level.body.constraints = RigidbodyConstraints.None;
        // 330 degrees is a 30-degree lean, clamped to 340, a 20-degree lean. Roll stays free while
        // the rider leans.
        level.player.transform.localEulerAngles = new Vector3(0, 90, 330);
        PlayerLoop.Run(PlayerLoop.frameTime);
        Near(new Vector3(0, 90, 340), level.player.transform.localEulerAngles);
        Assert.Equal(RigidbodyConstraints.None, level.body.constraints);
        level.player.transform.localEulerAngles = new Vector3(0, 90, 0);
        PlayerLoop.Run(PlayerLoop.frameTime);
        // Once upright, roll is frozen with FreezeRotationZ.
        Assert.Equal(RigidbodyConstraints.FreezeRotationZ, level.body.constraints);
    }

    [Fact]
    public void AfterACrashNothingChanges()
    {
        // After the crash animation starts, throttle and steering input leave the motor at 0, the
        // brake at 50 and the steer angle at 0.
        level.controller.playCrashAnimation();
        level.race.OnPointerDown(null);
        level.right.OnPointerDown(null);
        PlayerLoop.Run(0.5f);
        Assert.Equal(0, level.backWheel.motorTorque);
        Assert.Equal(50, level.backWheel.brakeTorque);
        Assert.Equal(0, level.frontWheel.steerAngle);
    }
}
