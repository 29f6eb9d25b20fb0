/*
 * Drives the Level scenes and the main menu through Play's text commands, then checks what the
 * driving, pickup, fuel, timer, crash and finish scripts leave behind: wheel torques, body mass,
 * PlayerPrefs keys, GUIText strings, draw and sound records, and Time.timeScale. Each test opens
 * with Start, which gives a fresh MainMenu, so a level must be loaded before car or HUD objects
 * can be found. Waits are in game seconds, so a test's timings add up across its Run calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Looked up again on every use, so after a scene load it finds the new car. If no active
    /// object named Car exists, Find returns null and GetComponent then throws.
    /// </summary>
    static PlayerCar_Script Car { get { return Get<PlayerCar_Script>("Car"); } }

    [Fact]
    public void DrivingTheCarPickedInTheMenu()
    {
        Start("tap Play", "wait 2", "tap CarRight", "tap CarRight");
        // Set after the menu has reached car 2; the CarLeft and CarRight taps that follow bring
        // car 2 back into view, as MenuTests does before it expects "next".
        PlayerPrefs.SetInt("car2", 1);
        Run("tap CarLeft", "tap CarRight", "tap CarNext", "wait 2", "tap GalleryPlay", "wait 0.05");
        Assert.True(Find("Body2") != null && Find("Body0") == null && Find("Body1") == null && Find("Body3") == null);
        // At 0.05 s the body still has Rigidbody's default mass of 1, and by 0.15 s it is 5500, so
        // the mass is set after the first frames rather than at load.
        Assert.Equal(1, Find("Car").rigidbody.mass);
        Run("wait 0.1");
        Assert.Equal(5500, Find("Car").rigidbody.mass);
        Assert.Equal(165, PlayerCar_Script.EngineTorque);
        Assert.Equal(0.6f, Car.FrontLeftWheel.radius);
        // A touch at x = 100 gives 165 / 4.31 ≈ 38.283 on the front-left wheel, and one at x = 900
        // gives the negative of that on the front right, checked to 3 decimals.
        Run("touch Moved 100 300 0.05");
        Assert.Equal(165 / 4.31f, Car.FrontLeftWheel.motorTorque, 3);
        Run("touch Moved 900 300 0.05");
        Assert.Equal(-165 / 4.31f, Car.FrontRightWheel.motorTorque, 3);
        // Half throttle halves the torque: 38.283 / 2 ≈ 19.142.
        Run("axis Vertical 0.5", "wait 0.05");
        Assert.Equal(165 / 4.31f / 2, Car.FrontLeftWheel.motorTorque, 3);
        // A tilt of 0.1 is expected to leave the pitch at 0, while 0.5 expects 3 × 0.5 × 7 = 10.5
        // degrees.
        Run("tilt 0.1", "wait 0.1");
        Assert.Equal(0, Find("Car").transform.eulerAngles.x);
        Run("tilt 0.5", "wait 0.05");
        Assert.Equal(3 * 0.5f * 7, Find("Car").transform.eulerAngles.x, 2);
        Run("tap PauseButton", "wait 0.5", "key Escape", "wait 0.05");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Returning to the menu must still let Play reach car selection.
        Run("tap Play", "wait 2");
        Assert.NotNull(Find("CarLeft"));
    }

    [Fact]
    public void GearsShiftUpAndDownWithWheelRpm()
    {
        // Gear follows the rpm the host gives the wheels: 1000 gives gear 1, 600 drops to 0 and
        // 3000 climbs to 4. Once in gear 4, neither 5000 nor 100 rpm moves it within 0.05 s.
        Start("load Level1", "wait 0.2", "wheels 1000 ground", "wait 0.05");
        Assert.Equal(1, Car.CurrentGear);
        Run("wheels 600 ground", "wait 0.05");
        Assert.Equal(0, Car.CurrentGear);
        Run("wheels 3000 ground", "wait 0.05");
        Assert.Equal(4, Car.CurrentGear);
        Run("wheels 5000 ground", "wait 0.05");
        Assert.Equal(4, Car.CurrentGear);
        Run("wheels 100 ground", "wait 0.05");
        Assert.Equal(4, Car.CurrentGear);
    }

    [Fact]
    public void TimerCountsMinutesAndSeconds()
    {
        // Fuel is taken at 30 s so the tank, which runs dry near 35 s, lasts the test. About 59.6
        // s shows 00:59 and 64.6 s shows 01:04, so seconds are cut off, not rounded, and roll over
        // into minutes.
        Start("load Level1", "wait 30", "enter Fuel", "wait 29.58");
        Assert.Equal("00:59", Text("Timer"));
        Run("wait 5");
        Assert.Equal("01:04", Text("Timer"));
    }

    [Fact]
    public void CoinsAddTheirTagValue()
    {
        Start("load Level1", "wait 0.2", "enter Coin25");
        Assert.Equal("25", Text("CoinCount"));
        Assert.Equal(25, PlayerPrefs.GetInt("coins"));
        Assert.Equal("+25", Text("Score"));
        // The second enter must find no active Coin25, so a coin counts only once.
        Assert.Contains("nothing named Coin25", Run("enter Coin25"));
        Run("wait 0.75");
        Assert.Null(Find("Coin25"));
        Run("wait 0.3");
        // By 1.05 s after the pickup the +25 popup is gone.
        Assert.Null(Find("Score"));
    }

    [Fact]
    public void FuelDrainsThroughItsColoursAndRefills()
    {
        Start("load Level1", "wait 0.2");
        Assert.True(Drawn("green"));
        // The bar turns yellow by 16.7 s and red by 31.7 s, and the low-fuel sign appears only at
        // red.
        Run("wait 16.5");
        Assert.True(Drawn("yellow"));
        Assert.Null(Find("LowFuel"));
        Run("wait 15");
        Assert.True(Drawn("red"));
        // Fetched while the sign is active, so its colour can still be read a second later, when
        // its alpha is expected to be mid-fade.
        var sign = Get<GUITexture>("LowFuel");
        Run("wait 1");
        Assert.InRange(sign.color.a, 0.3f, 0.7f);
        Run("enter Fuel");
        // A refill sets the width to 199 at once, and the colour and sign follow within one 0.05 s
        // step.
        Assert.Equal(199, Healthbar.healthWidth, 0);
        Run("wait 0.05");
        Assert.True(Drawn("green"));
        Assert.Null(Find("LowFuel"));
    }

    [Fact]
    public void EmptyTankSlowsTimeThenEndsTheRun()
    {
        // By 35.2 s the empty tank has halved the time scale. Fuel restores it to 1 within 5 s,
        // and about 35 s later it slows again. After 4.5 s more, time stops on the Fuel Out panel.
        Start("load Level1", "wait 35.2");
        Assert.Equal(0.5f, Time.timeScale);
        Run("enter Fuel", "wait 5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("EndPanel"));
        Run("wait 30.5");
        Assert.Equal(0.5f, Time.timeScale);
        Run("wait 4.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Fuel Out", Text("Title"));
        Assert.True(Crash.game_over);
    }

    [Fact]
    public void BoosterPushesForAMoment()
    {
        Start("load Level1", "wait 0.2", "enter Booster", "wait 0.05");
        // Rigidbody here changes velocity only when AddForce is called, so a rising speed means
        // the booster is pushing. An unchanged speed over the next 0.2 s means it has stopped
        // pushing.
        var speed = Find("Car").rigidbody.velocity.z;
        Assert.True(speed > 0);
        Run("wait 0.1");
        var pushed = Find("Car").rigidbody.velocity.z;
        Assert.True(pushed > speed);
        Run("wait 0.2");
        Assert.Equal(pushed, Find("Car").rigidbody.velocity.z);
    }

    [Fact]
    public void AirTimeBonusByFlightTime()
    {
        Start("load Level1", "wait 0.2");
        // Each Fly takes its seconds plus 0.05 s on the ground. A 1.4 s flight earns nothing, 1.7
        // s earns 500, 2.2 s earns 275 and 3 s earns 150.
        Fly("1.4");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Fly("1.7");
        Assert.Equal("Air Time\n+500", Text("AirTime"));
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
        Run("wait 1.5");
        Assert.Null(Find("AirTime"));
        Fly("2.2");
        Assert.Equal(775, PlayerPrefs.GetInt("coins"));
        Fly("3");
        Assert.Equal("Air Time\n+150", Text("AirTime"));
        Assert.Equal(925, PlayerPrefs.GetInt("coins"));
        // About 48 s later, with fuel taken along the way so the run goes on, a 2.2 s flight still
        // adds 275: 925 + 275 = 1200.
        Run("wait 20", "enter Fuel", "wait 27.9");
        Fly("2.2");
        Assert.Equal(1200, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void CrashExplodesThenShowsGameOver()
    {
        // A crash sets game_over and spawns the explosion at once, but the end panel waits.
        Start("load Level1", "wait 0.2", "enter _collider");
        Assert.True(Crash.game_over);
        Assert.NotNull(Find("Explosion"));
        Assert.Null(Find("EndPanel"));
        // Touch and pause input after the crash is expected to do nothing. After 1 s the end panel
        // shows, the wheels are braked with 100 and no motor torque, and time runs at 1.
        Run("touch Moved 100 300 0.05", "tap PauseButton", "wait 1");
        Assert.NotNull(Find("EndPanel"));
        Assert.Equal("Game Over", Text("Title"));
        Assert.Equal(100, Car.FrontLeftWheel.brakeTorque);
        Assert.Equal(0, Car.FrontLeftWheel.motorTorque);
        Assert.Null(Find("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BarrelBlowsUpAndEndsTheRun()
    {
        // The barrel ends the run, spawns fire and smoke clones, plays the explosion and pushes
        // the car forward. Its end panel appears between 0.6 and 0.8 s later, and by then the
        // barrel is gone.
        Start("load Level1", "wait 0.2", "hit Barrel");
        Assert.True(Crash.game_over);
        Assert.True(Find("BarrelFire(Clone)") != null && Find("BarrelSmoke(Clone)") != null);
        Assert.True(Heard("sound explosion"));
        Assert.True(Find("Car").rigidbody.velocity.z > 0);
        Run("wait 0.6");
        Assert.Null(Find("EndPanel"));
        Run("wait 0.2");
        Assert.NotNull(Find("EndPanel"));
        Assert.Null(Find("Barrel"));
    }

    [Fact]
    public void FinishShowsTimesUnlocksAndStopsTime()
    {
        // A 5.2 s finish shows 00:05 as both your time and best time, with the exact padding the
        // labels use. It also unlocks level 1 and hides pause. Time still runs at 0.3 s and has
        // stopped by 0.6 s.
        Start("load Level1", "wait 5.2", "enter Finish", "wait 0.3");
        Assert.Equal("Your Time             00:05", Text("YourTime"));
        Assert.Equal("Best Time              00:05", Text("BestTimeText"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Null(Find("PauseButton"));
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.3");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void BestTimeKeepsTheFastestRun()
    {
        // Start with no commands leaves the menu loaded, so the PlayerPrefs below are in place
        // before the level loads.
        Start();
        PlayerPrefs.SetInt("LevelUnlocked", 3);
        PlayerPrefs.SetInt("min1", 1);
        PlayerPrefs.SetInt("sec1", 10);
        Run("load Level1", "wait 20.2", "enter Finish", "wait 0.6");
        // The 20 s run beats the stored 1:10 and replaces it. LevelUnlocked stays at 3 rather than
        // dropping to 1, and a later 3 s best survives a slower 6 s run.
        Assert.Equal(20, PlayerPrefs.GetInt("sec1"));
        Assert.Equal(0, PlayerPrefs.GetInt("min1"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked"));
        Run("tap HomeButton", "load Level1", "wait 3.2", "enter Finish", "wait 0.6");
        Assert.Equal(3, PlayerPrefs.GetInt("sec1"));
        Run("tap HomeButton", "load Level1", "wait 6.2", "enter Finish", "wait 0.6");
        Assert.Equal(3, PlayerPrefs.GetInt("sec1"));
        Assert.Equal("Your Time             00:06", Text("YourTime"));
        Assert.Equal("Best Time              00:03", Text("BestTimeText"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresIt()
    {
        // The panel shows at once, but time reaches 0 only by 0.5 s.
        Start("load Level1", "wait 0.2", "tap PauseButton");
        Assert.NotNull(Find("PausePanel"));
        Run("wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("PauseButton"));
        Run("tap ResumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Find("PauseButton"));
        Assert.Null(Find("PausePanel"));
    }

    [Fact]
    public void EndOfRunButtonsLeaveWithTimeRunning()
    {
        // Replay after a crash reloads Level1 and clears game_over.
        Start("load Level1", "wait 0.2", "enter _collider", "wait 1.1", "tap ReplayButton", "wait 0.1");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.False(Crash.game_over);
        // The long wait lets the tank run dry and end the run (see
        // EmptyTankSlowsTimeThenEndsTheRun), so BackButton is tapped on that end panel.
        Run("wait 39.2", "tap BackButton", "tap Play", "wait 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(Find("CarLeft"));
        Run("load Level1", "wait 0.2", "enter Finish", "wait 0.6", "tap HomeButton");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        // NextButton leads to Level2 with time running, and finishing Level2 stores 2.
        Run("load Level1", "wait 0.2", "enter Finish", "wait 0.6", "tap NextButton", "wait 0.2");
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Run("enter Finish", "wait 0.6");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked"));
    }

    [Fact]
    public void SpeedoNeedleTurnsWithFrontLeftRpm()
    {
        Start("load Level1", "wait 0.2", "wheels 1000 ground", "wait 0.05");
        // At 1000 rpm the needle turns 200 degrees about the dial's centre: 880 + 128 / 2 = 944
        // and 620 + 128 / 2 = 684.
        Assert.True(Drawn("dial (880, 620, 128, 128)"));
        Assert.True(Drawn("rotate 200 about (944, 684)"));
    }

    [Fact]
    public void HudCoinIsDrawnAtHalfSize()
    {
        Start("load Level1", "wait 0.05");
        Assert.True(Drawn("coin (860, 10, 32, 32)"));
    }

    [Fact]
    public void PickupsSpinAboutWorldUp()
    {
        // A 90 degree turn per second, wrapped into 0 to 360 by Mathf.Repeat.
        Start("load Level1", "wait 1");
        var before = Find("Coin5").transform.eulerAngles.y;
        Run("wait 1");
        Assert.Equal(Mathf.Repeat(before + 90, 360), Find("Coin5").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void WheelMeshesFollowGroundSpinAndSkid()
    {
        Start("load Level1", "wait 0.2", "wheels 10 ground", "wait 0.05");
        // On the ground at 10 rpm, the mesh turns 10 × 360 / 60 = 60 degrees a second, so 30
        // degrees in 0.5 s.
        Assert.Equal(0.5f, Find("FLMesh").transform.position.y, 3);
        var spin = Find("FLMesh").transform.eulerAngles.x;
        Run("wait 0.5");
        Assert.Equal(spin + 30, Find("FLMesh").transform.eulerAngles.x, 1);
        // In the air, no skid mark is made even at a slip of 0.9. On the ground, 0.4 makes none
        // and 0.6 makes one.
        Run("wheels 0 air", "slip 0.9", "wait 0.05");
        Assert.Equal(5.8f - 0.9f, Find("FLMesh").transform.position.y, 3);
        Assert.Null(Find("Skid(Clone)"));
        Run("wheels 0 ground", "slip 0.4", "wait 0.05");
        Assert.Null(Find("Skid(Clone)"));
        Run("slip 0.6", "wait 0.05");
        Assert.NotNull(Find("Skid(Clone)"));
        // On TestTrack, Car3's first wheel mesh turns 6 degrees with half steering, and its third
        // stays at 0.
        Run("load TestTrack", "axis Horizontal 0.5", "wait 0.05");
        var meshes = Find("Car3").GetComponentsInChildren(typeof(WheelAlignment_Script));
        Assert.Equal(6, meshes[0].transform.eulerAngles.y, 3);
        Assert.Equal(0, meshes[2].transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ExplosionStopsEmittingAfterItsDelay()
    {
        // The explosion still emits 0.4 s after the crash and has stopped by 0.55 s.
        Start("load Level1", "wait 0.2", "enter _collider", "wait 0.4");
        Assert.True(Get<ParticleEmitter>("Explosion").emit);
        Run("wait 0.15");
        Assert.False(Get<ParticleEmitter>("Explosion").emit);
    }

    [Fact]
    public void WaypointGizmosMarkTheParentAndEachWaypoint()
    {
        // Four sphere records in all, two of them at z = 10 and z = 40 with radius 1.
        Start("load Level1", "gizmos");
        Assert.Equal(4, Engine.records.Count(r => r.StartsWith("sphere ")));
        Assert.True(Heard("sphere (0, 0, 10) r1") && Heard("sphere (0, 0, 40) r1"));
    }
}
