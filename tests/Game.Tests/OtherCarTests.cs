/*
 * Checks the other car controllers on TestTrack (PlayerCar_Script1 on Car1, MyCar on Car2,
 * PlayerCar on Car3, CarHandling on Car4) and the swipe controls in the Swipe scene. Each test
 * loads its scene through Play and reads wheel torques, steer angles, mesh poses, PlayerPrefs and
 * static fields.
 */
using UnityEngine;
using Xunit;
using static Play;

public class OtherCarTests
{
    static PlayerCar_Script1 Car1 { get { return Get<PlayerCar_Script1>("Car1"); } }

    [Fact]
    public void HeldTouchesDriveAndPickupsWork()
    {
        Start("load TestTrack", "wait 0.1", "touch Stationary 100 300 0.05");
        // A held touch at x = 100 gives 600 / 4.31 × -0.75 ≈ -104.41. A moving touch gives 0, and
        // a held one at x = 900 gives twice 600 / 4.31 ≈ 278.42, to 2 decimals.
        Assert.Equal(600 / 4.31f * -0.75f, Car1.FrontLeftWheel.motorTorque, 2);
        Run("touch Moved 900 300 0.05");
        Assert.Equal(0, Car1.FrontLeftWheel.motorTorque, 2);
        Run("touch Stationary 900 300 0.05");
        Assert.Equal(600 / 4.31f * 2, Car1.FrontRightWheel.motorTorque, 2);
        Run("enter Coin100");
        Assert.Equal("100", Text("CoinCount"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        // Set straight on the static field so the refill to 199 can be seen.
        Healthbar.healthWidth = 50;
        Run("enter Fuel", "enter Booster", "wait 0.05");
        Assert.Equal(199, Healthbar.healthWidth);
        Assert.Null(Find("Fuel"));
        Assert.True(Find("Car1").rigidbody.velocity.z > 0);
    }

    [Fact]
    public void FinishRatesStarsAgainstTheBestTimes()
    {
        // Finishing in 5 s or 85 s earns 3 stars, 95 s earns 2, and 110 s or 155 s earns 1. Each
        // load restarts the clock.
        Start("load TestTrack", "wait 5", "enter Finish");
        Assert.Equal(3, LevelCompleted.star);
        Assert.NotNull(Find("Completed"));
        Run("load TestTrack", "wait 85", "enter Finish");
        Assert.Equal(3, LevelCompleted.star);
        Run("load TestTrack", "wait 95", "enter Finish");
        Assert.Equal(2, LevelCompleted.star);
        Run("load TestTrack", "wait 110", "enter Finish");
        Assert.Equal(1, LevelCompleted.star);
        Run("load TestTrack", "wait 155", "enter Finish");
        Assert.Equal(1, LevelCompleted.star);
    }

    [Fact]
    public void AirBonusGrowsWithFlightTime()
    {
        // Here 1.4 s earns nothing, 1.7 s earns 150, 2.2 s adds 275 to reach 425, and 3 s adds 500
        // to reach 925.
        Start("load TestTrack", "wait 0.1");
        Fly("1.4");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Fly("1.7");
        Assert.Equal("Air Time\n+150", Text("AirTime"));
        Fly("2.2");
        Assert.Equal(425, PlayerPrefs.GetInt("coins"));
        Fly("3");
        Assert.Equal(925, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void MyCarDrivesItsFrontWheelsAndShifts()
    {
        // The show command's output names Car2's gear. At 1000 rpm, only the front wheels get 3000
        // / 2.71 ≈ 1107.01, and 300 rpm drops to gear 0.
        Start("load TestTrack", "wheels 1000 ground", "wait 0.05");
        var car = Get<MyCar>("Car2");
        Assert.Contains("Car2: gear 1 ", Run("show"));
        Assert.Equal(3000 / 2.71f, car.FrontLeftWheel.motorTorque, 2);
        Assert.Equal(0, car.RareLeftWheel.motorTorque);
        Assert.Equal(0.5f, Find("FLMesh").transform.position.y, 3);
        Run("wheels 300 ground", "wait 0.05");
        Assert.Contains("Car2: gear 0 ", Run("show"));
    }

    [Fact]
    public void PlayerCarDrivesTheRearAndSteersTheFront()
    {
        // Full throttle drives the rear with 600 / 2.71 ≈ 221.40, leaves the front at 0, and half
        // steering turns the front by 6 degrees.
        Start("load TestTrack", "axis Vertical 1", "axis Horizontal 0.5", "wheels 1000 ground", "wait 0.05");
        var car = Get<PlayerCar>("Car3");
        Assert.Equal(1, car.CurrentGear);
        Assert.Equal(600 / 2.71f, car.RearWheel_right.motorTorque, 2);
        Assert.Equal(0, car.FrontWheel_left.motorTorque);
        Assert.Equal(6, car.FrontWheel_right.steerAngle, 3);
    }

    [Fact]
    public void CarHandlingDrivesSteersAndLeans()
    {
        // Full throttle gives 50 on the back wheel, and half steering gives 5 degrees and a lean
        // of 352.5, that is -7.5. Steering back to 0 levels the body, and at 10 rpm the back mesh
        // turns 30 degrees in 0.5 s.
        Start("load TestTrack", "axis Vertical 1", "axis Horizontal 0.5", "wheels 10 ground", "wait 0.5");
        var car = Get<CarHandling>("Car4");
        Assert.Equal(50, car.backWheelCollider.motorTorque);
        Assert.Equal(5, car.frontWheelCollider.steerAngle);
        Assert.Equal(352.5f, Find("Car4").transform.eulerAngles.z, 2);
        Assert.Equal(0.5f, Find("BackMesh").transform.position.y, 1);
        var spin = Find("BackMesh").transform.localRotation.eulerAngles.x;
        Run("wait 0.5");
        Assert.Equal(spin + 30, Find("BackMesh").transform.localRotation.eulerAngles.x, 1);
        Run("axis Horizontal 0", "wait 0.05");
        Assert.Equal(0, Find("Car4").transform.eulerAngles.z);
        Run("wheels 10 air", "wait 0.05");
        Assert.Equal(59, Find("BackMesh").transform.position.x, 3);
        Assert.Equal(5.5f, Find("BackMesh").transform.position.y, 3);
    }
}

public class SwipeTests
{
    /// <summary>
    /// Throws when no active object has the name.
    /// </summary>
    static SwipeControl Control(string name) { return Get<SwipeControl>(name); }

    [Fact]
    public void SwipeBandsStepTheirValueAndTurnTheirObject()
    {
        // A rightward swipe along y = 192 steps Control2 to 1 and turns it 90 degrees. A leftward
        // swipe along y = 576 leaves Control1 at 0. Taps near the right and left edges of the y =
        // 192 band step Control2 up to 2, then back to 1.
        Start("load Swipe", "wait 0.6", "swipe 300 192 650 192 0.3", "wait 1");
        Assert.Equal(1, Control("Control2").value);
        Assert.Equal(0, Control("Control1").value);
        Assert.Equal(90, Find("Control2").transform.eulerAngles.y, 0);
        Run("swipe 600 576 100 576 0.3");
        Assert.Equal(0, Control("Control1").value);
        Run("touch Began 1000 192 0.02", "touch Ended 1000 192 0.02");
        Assert.Equal(2, Control("Control2").value);
        Run("touch Began 20 192 0.02", "touch Ended 20 192 0.02");
        Assert.Equal(1, Control("Control2").value);
    }

    [Fact]
    public void SwipeFor3DTakesTheWholeScreen()
    {
        // One swipe along y = 700 leaves Cube3 at 3, turned 270 degrees, while both band controls
        // stay at 0.
        Start("load Swipe", "wait 0.1", "swipe 300 700 650 700 0.3", "wait 1");
        Assert.Equal(3, Control("Cube3").value);
        Assert.True(Control("Control1").value == 0 && Control("Control2").value == 0);
        Assert.Equal(270, Find("Cube3").transform.eulerAngles.y, 0);
    }
}
