/*
 * Scene tests for the driving scene: each test seeds progress with Save, starts GamePlay, drives
 * it with Run steps such as enter, exit, click, car, move and wait, then checks shown objects, UI
 * text, GameManager and SaveData. Together they fix the level flow from a start zone through the
 * fade, the countdown and the checkpoints to the complete or failed panel. They also cover drift,
 * jump and distance payouts, respawn and skip, speed traps and the driving buttons. A narrow pair
 * of waits, such as 4.9 then 0.2, pins a time threshold between the two totals.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : SceneTest
{
    /// <summary>
    /// Enters the zone, presses start and waits 6 seconds, so the two second fade and the countdown
    /// that ends by 5.7 seconds are both over and the car can be driven.
    /// </summary>
    static void StartLevel(string zone)
    {
        Start(Scenes.GamePlay);
        Run("enter " + zone, "click LevelStartBtn", "wait 6");
    }

    static Vector3 CarPosition()
    {
        // PlayerCar0 is the car these tests drive after a plain Save.
        return Find("PlayerCar0").transform.position;
    }

    [Fact]
    public void TheChosenCarSpawnsWithTheCameraOnItInGripAndTheCameraEasesOutWithSpeed()
    {
        Save();
        GameManager.Instance.CurrentPlayer = 2;
        // Drift is set before the scene starts, so the assert below shows that starting GamePlay
        // puts the behaviour back to Custom, which the drift mode label calls Grip.
        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
        Start(Scenes.GamePlay);

        Assert.True(Shown("PlayerCar2"));
        Assert.False(Shown("PlayerCar0"));
        Assert.Same(Find("PlayerCar2"), Get<RCC_Camera>("MainCamera").playerCar);
        Assert.Equal(RCC_Settings.BehaviorType.Custom, RCC_Settings.Instance.behaviorType);

        // At speed 20 the third person distance eases out into the range 2.3 to 2.99; dropping to
        // speed 5 for a second must shrink it by at least 0.1 yet keep it above 2.01, so the
        // distance follows speed gradually.
        Run("car 20 0 1", "wait 1");
        float eased = Get<RCC_Camera>("MainCamera").TPSDistance;
        Assert.InRange(eased, 2.3f, 2.99f);
        Run("car 5 0 1", "wait 1");
        Assert.InRange(Get<RCC_Camera>("MainCamera").TPSDistance, 2.01f, eased - 0.1f);
    }

    [Fact]
    public void ALevelZoneShowsItsPanelAndSetsTheLevelUntilLeftFiveSeconds()
    {
        Save();
        Start(Scenes.GamePlay);

        // Only entering the zone sets the level data: level 2 is the drift level, with a reward of
        // 500 and a drift target of 100.
        Run("enter Level2Zone");
        Assert.True(Shown("LevelStartScreen"));
        Assert.Equal("DriftHeader", Get<Image>("LevelHeader").sprite.name);
        Assert.Equal("DriftDescription", Get<Image>("LevelDescription").sprite.name);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal(500, GameManager.Instance.LevelReward);
        Assert.Equal(100f, GameManager.Instance.LevelDrift);
        Assert.True(GameManager.Instance.DriftLevel);

        // Leaving hides the panel at once, but the level flag stays for five seconds: still set at
        // 4.9, cleared by 5.1, while CurrentLevel keeps 2.
        Run("exit Level2Zone", "wait 4.9");
        Assert.False(Shown("LevelStartScreen"));
        Assert.True(GameManager.Instance.DriftLevel);
        Run("wait 0.2");
        Assert.False(GameManager.Instance.DriftLevel);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);

        // The run ends inside Level3Zone after quick trips in and out of both zones, and the stunt
        // flag is still set after 5.1 seconds, so timers from earlier exits must not clear the
        // zone the car is in.
        Run("enter Level2Zone", "exit Level2Zone", "enter Level3Zone", "exit Level3Zone", "enter Level3Zone", "wait 5.1");
        Assert.True(GameManager.Instance.StuntLevel);
    }

    [Fact]
    public void StartingALevelFadesSpawnsTheCarAtItsStartAndGivesControlAfterTheCountdown()
    {
        Save();
        Start(Scenes.GamePlay);
        // The car is given speed first so the test can show that starting a level zeroes its
        // velocity.
        Find("PlayerCar0").GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        Run("enter Level3Zone", "click LevelStartBtn", "wait 1");
        // One second after the start click the fader is fully opaque; the level is laid out behind
        // it by the two second mark, and the fader is clear again at three.
        Assert.Equal(1f, Get<Image>("Fader").color.a, 3);

        Run("wait 1");
        Assert.True(Shown("Level3"));
        Assert.True(Shown("L3CP1Marker"));
        Assert.False(Shown("L3CP2Marker"));
        // At two seconds the car sits on Level3Spawn with no velocity and no control, only the
        // first marker is shown, the counter reads 0 of 3 and the free roam objects are hidden.
        Assert.Equal(Find("Level3Spawn").transform.position, CarPosition());
        Assert.Equal(Vector3.zero, Find("PlayerCar0").GetComponent<Rigidbody>().velocity);
        Assert.False(Get<RCC_CarControllerV3>("PlayerCar0").canControl);
        Assert.True(Shown("SkipBtn"));
        Assert.False(Shown("DriftMeter"));
        Assert.False(Shown("TimeAddBtn"));
        Assert.False(Shown("OtherElements"));
        Assert.False(Shown("StreetLights"));
        Assert.False(Shown("SpeedCams"));
        Assert.False(Shown("LevelStartPoints"));
        Assert.Equal("0", TextOf("CheckPointsPassed"));
        Assert.Equal("/3", TextOf("CheckPointsTotal"));
        Assert.True(Shown("CountDown"));

        Run("wait 1");
        Assert.Equal(0f, Get<Image>("Fader").color.a, 3);
        // Control returns between 5.5 and 5.7 seconds after the start click, when the countdown
        // hides and the leave button appears.
        Run("wait 2.5");
        Assert.False(Get<RCC_CarControllerV3>("PlayerCar0").canControl);
        Run("wait 0.2");
        Assert.True(Get<RCC_CarControllerV3>("PlayerCar0").canControl);
        Assert.False(Shown("CountDown"));
        Assert.True(Shown("LeaveBtn"));
    }

    [Fact]
    public void TrafficShowsOnlyInTrafficModeAndHidesWhenALevelStarts()
    {
        Save();
        Start(Scenes.GamePlay);
        // With TrafficMode left off after Save, no traffic is shown.
        Assert.False(Shown("TrafficCarsContainer"));

        GameManager.Instance.TrafficMode = true;
        Start(Scenes.GamePlay);
        Assert.True(Shown("TrafficCarsContainer"));
        // 2.1 seconds after the start click, just past the fade, the traffic container is hidden.
        Run("enter Level1Zone", "click LevelStartBtn", "wait 2.1");
        Assert.False(Shown("TrafficCarsContainer"));
    }

    [Fact]
    public void CheckpointsArePassedInOrderAndTheLastWinsTheLevel()
    {
        // Starting from 100 coins, the Level1 reward of 250 gives the 350 checked after the last
        // checkpoint.
        Save(coins: 100);
        StartLevel("Level1Zone");

        Run("enter L1CP1Marker");
        Assert.Equal("1", TextOf("CheckPointsPassed"));
        Assert.False(Shown("L1CP1Marker"));
        Assert.True(Shown("L1CP2Marker"));
        // Jumping ahead to the third marker is refused and logged, because only the next marker is
        // active.
        Run("enter L1CP3Marker");
        Assert.Contains("L1CP3Marker is inactive", Output.ToString());

        Run("enter L1CP2Marker", "enter L1CP3Marker");
        Assert.True(Shown("LevelCompletePanel"));
        // Winning stops time, and the coins are already stored when the panel opens; they still
        // read 350 two seconds later, so the panel's count does not pay a second time.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(350, Saved().Coins);
        Run("wait 2");
        Assert.Equal(350, SaveData.Instance.Coins);
    }

    [Fact]
    public void ADriftLevelIsLostAtTheLastCheckpointUnlessItsDriftIsReached()
    {
        Save();
        StartLevel("Level2Zone");
        // Passing every checkpoint without drifting fails the drift level whose target is 100.
        Run("enter L2CP1Marker", "enter L2CP2Marker", "enter L2CP3Marker");
        Assert.True(Shown("LevelFailedPanel"));
        Assert.False(Shown("LevelCompletePanel"));

        StartLevel("Level2Zone");
        // A 101 meter drift ended before the checkpoints fills the meter to 1, the cap for 101
        // over a target of 100, and the level is won.
        Run("car 30 1 1", "move 0 0 101", "car 30 0 1", "wait 0.2");
        Assert.Equal(1f, Get<Image>("DriftFill").fillAmount);
        Run("enter L2CP1Marker", "enter L2CP2Marker", "enter L2CP3Marker");
        Assert.True(Shown("LevelCompletePanel"));

        StartLevel("Level2Zone");
        // Here the 110 meter drift is still running when the last checkpoint is entered and the
        // level is still won, so a drift in progress counts toward the target.
        Run("car 30 1 1", "move 0 0 110", "enter L2CP1Marker", "enter L2CP2Marker", "enter L2CP3Marker");
        Assert.True(Shown("LevelCompletePanel"));
    }

    [Fact]
    public void TheTimeTrialTimerRunsDownAndLosesAtZeroAndAGemAddsTime()
    {
        Save(gems: 1);
        // Level 4 shows 26 on the timer, read after the six second StartLevel wait.
        StartLevel("Level4Zone");
        Assert.Equal("26", TextOf("Timer"));
        Assert.True(Shown("TimeAddBtn"));

        // One gem adds 5 seconds, so LevelTime reads 31 and no gems are left; the next click shows
        // the gem notice for about a second.
        Run("click TimeAddBtn");
        Assert.Equal(0, Saved().Gems);
        Assert.Equal(31f, Get<GSF_GameController>("GameController").LevelTime, 1);
        Run("click TimeAddBtn");
        Assert.True(Shown("NotEnoughGems"));
        Run("wait 1");
        Assert.False(Shown("NotEnoughGems"));

        // 1 + 29.9 = 30.9 seconds have passed since LevelTime read 31, so the level still runs;
        // 0.2 more passes zero, which fails it and stops time.
        Run("wait 29.9");
        Assert.False(Shown("LevelFailedPanel"));
        Run("wait 0.2");
        Assert.True(Shown("LevelFailedPanel"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ADriftShowsItsLengthLabelAndCoinsAndPaysOnceWhenItEnds()
    {
        Save();
        // LevelDrift gives the drift meter its target of 100, so a 60 meter drift fills it to 0.6.
        GameManager.Instance.LevelDrift = 100;
        Start(Scenes.GamePlay);
        Run("car 30 1 1", "move 0 0 60");

        // While the drift runs, its length, label and coins are shown but nothing is paid; 60
        // meters earns the label Nice Drift and 60 coins.
        Assert.Equal("60", TextOf("DriftDistance"));
        Assert.Equal("Nice Drift", TextOf("DriftLabel"));
        Assert.Equal("60 Coins", TextOf("DriftCoins"));
        Assert.Equal(0, SaveData.Instance.Coins);

        // Ending the drift pays the 60 coins once, records 60 as this car's best drift and hides
        // the readout.
        Run("car 30 0 1", "wait 1");
        Assert.Equal(60, SaveData.Instance.Coins);
        Assert.Equal(60, SaveData.Instance.CarData[0].BestDrift);
        Assert.False(Shown("DriftDistance"));
        Assert.Equal(0.6f, Get<Image>("DriftFill").fillAmount, 3);
    }

    [Fact]
    public void AJumpShowsItsLengthAndPaysOnLanding()
    {
        Save();
        Start(Scenes.GamePlay);
        // A 42.3 meter jump shows as 42, is labelled Good Jump and pays 42 coins on landing, which
        // also sets the best jump.
        Run("car 30 0 0", "move 0 0 42.3");

        Assert.Equal("42", TextOf("JumpDistance"));
        Assert.Equal("Good Jump", TextOf("JumpLabel"));
        Assert.Equal("42 Coins", TextOf("JumpCoins"));

        Run("car 30 0 1", "wait 1");
        Assert.Equal(42, SaveData.Instance.Coins);
        Assert.Equal(42, SaveData.Instance.CarData[0].BestJump);
        Assert.False(Shown("JumpDistance"));
    }

    [Fact]
    public void ShortDriftsAndJumpsPayNothingAndABestIsKept()
    {
        // The stored best jump of 50 is longer than any jump made here, so it must survive.
        Save().CarData[0].BestJump = 50;
        Start(Scenes.GamePlay);
        // A 15 meter drift shows no coin readout; a jump shows its length at 7 meters but its
        // coins only once it reaches 11.
        Run("car 30 1 1", "move 0 0 15");
        Assert.False(Shown("DriftCoins"));
        Run("car 30 0 0", "move 0 0 7");
        Assert.True(Shown("JumpDistance"));
        Assert.False(Shown("JumpCoins"));
        Run("move 0 0 4");
        Assert.True(Shown("JumpCoins"));

        // Landing pays 11 coins for the jump and nothing for the drift, keeps the best jump at 50
        // and still records 15 as the best drift.
        Run("car 30 0 1");
        Assert.Equal(11, SaveData.Instance.Coins);
        Assert.Equal(50, SaveData.Instance.CarData[0].BestJump);
        Assert.Equal(15, SaveData.Instance.CarData[0].BestDrift);
    }

    [Fact]
    public void DistanceCountsOnlyAboveSpeedTwo()
    {
        Save();
        Start(Scenes.GamePlay);
        // At speed 1, ten meters of movement add nothing to meters; at speed 5 a four meter move
        // adds exactly 4.
        Run("car 1 0 1", "move 0 0 10");
        Assert.Equal(0f, Get<CarScript>("PlayerCar0").meters);

        Run("car 5 0 1", "move 0 0 4");

        Assert.Equal(4f, Get<CarScript>("PlayerCar0").meters, 3);
    }

    [Fact]
    public void RespawnInAStuntLevelGoesBackToTheLastCheckpointPassed()
    {
        Save();
        StartLevel("Level3Zone");
        // Before any checkpoint is passed, respawn returns the car to Level3Spawn.
        Run("move 5 0 5", "click RespawnBtn");
        Assert.Equal(Find("Level3Spawn").transform.position, CarPosition());

        // After the first checkpoint, respawn puts the car on L3CP1 with that checkpoint's
        // rotation.
        Run("enter L3CP1Marker", "move 5 0 5", "click RespawnBtn");

        Assert.Equal(Find("L3CP1").transform.position, CarPosition());
        Assert.Equal(Find("L3CP1").transform.localRotation, Find("PlayerCar0").transform.localRotation);
    }

    [Fact]
    public void RespawnOutsideARunningStuntLevelLiftsTheCarAndStraightensIt()
    {
        Save();
        StartLevel("Level3Zone");
        // The level is left while StuntLevel is still set, so the respawn below happens outside a
        // running level.
        Run("enter L3CP1Marker", "click LeaveBtn", "wait 0.1");
        Assert.True(GameManager.Instance.StuntLevel);
        Find("PlayerCar0").transform.localRotation = Quaternion.Euler(0, 70, 90);
        Run("move 3 0 4", "click RespawnBtn");

        // The car is lifted 1 unit, from (3, 0, 4) to (3, 1, 4), and the tilt of (0, 70, 90) is
        // cut down to its heading of 70.
        Assert.True(Vector3.Distance(new Vector3(3, 1, 4), CarPosition()) < 1e-3f);
        Assert.Equal(new Vector3(0, 70, 0).ToString(), Find("PlayerCar0").transform.localRotation.eulerAngles.ToString());
    }

    [Fact]
    public void SkipSpendsAGemToReachTheNextCheckpoint()
    {
        Save(gems: 1);
        StartLevel("Level3Zone");
        // With one gem, skip moves the car to the first checkpoint and spends the gem.
        Run("click SkipBtn");
        Assert.Equal(Find("L3CP1").transform.position, CarPosition());
        Assert.Equal(0, Saved().Gems);

        // Without gems, skip shows the notice and the car stays on L3CP1.
        Run("click SkipBtn");
        Assert.True(Shown("NotEnoughGems"));
        Assert.Equal(Find("L3CP1").transform.position, CarPosition());
    }

    [Fact]
    public void ASpeedTrapStopsTheGameUntilItsRewardIsCollected()
    {
        Save(coins: 10);
        Start(Scenes.GamePlay);
        // Entering and leaving Level1Zone first shows that the trap still fires while a level flag
        // is set.
        Run("enter Level1Zone", "exit Level1Zone", "enter SpeedTrap1");
        // The trap freezes time, pauses audio, hides the HUD, shows its screen and swaps the trap
        // mesh for its flash.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.False(Shown("HUD"));
        Assert.False(Shown("DriftDistance"));
        Assert.True(Shown("SpeedTrapScreen"));
        Assert.False(Get<MeshRenderer>("SpeedTrap1").enabled);
        Assert.True(Shown("SpeedTrap1Flash"));

        Run("click CollectBtn");
        // Collecting adds 250 to the 10 coins and restores time, audio and HUD; the trap mesh
        // returns between 2.9 and 3.1 seconds later.
        Assert.Equal(260, SaveData.Instance.Coins);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(Shown("HUD"));
        Assert.False(Shown("SpeedTrapScreen"));
        Assert.False(Shown("SpeedTrap1Flash"));
        Run("wait 2.9");
        Assert.False(Get<MeshRenderer>("SpeedTrap1").enabled);
        Run("wait 0.2");
        Assert.True(Get<MeshRenderer>("SpeedTrap1").enabled);
    }

    [Fact]
    public void TheDrivingButtonsSwitchAndRelabel()
    {
        Save();
        Start(Scenes.GamePlay);

        // The drift button toggles between Drift and Custom, labelled Drift and Grip.
        Run("click DriftModeBtn");
        Assert.Equal(RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
        Assert.Equal("Drift", TextOf("DriftModeLabel"));
        Assert.Equal(new Color(255, 0, 0, 1), Get<Text>("DriftModeLabel").color);
        Run("click DriftModeBtn");
        Assert.Equal(RCC_Settings.BehaviorType.Custom, RCC_Settings.Instance.behaviorType);
        Assert.Equal("Grip", TextOf("DriftModeLabel"));

        // ABS is toggled once and ESC twice, so only ABS ends up changed: OFF against ESC's ON.
        Run("click AbsBtn", "click EcsBtn", "click EcsBtn");
        Assert.Equal("OFF", TextOf("AbsLabel"));
        Assert.Equal("ON", TextOf("EcsLabel"));

        RCC_Camera.CameraMode mode = Get<RCC_Camera>("MainCamera").cameraMode;
        // Repair sets repairNow on the car, and the camera button switches to a different camera
        // mode.
        Run("click RepairBtn", "click CameraBtn");
        Assert.True(Get<RCC_CarControllerV3>("PlayerCar0").repairNow);
        Assert.NotEqual(mode, Get<RCC_Camera>("MainCamera").cameraMode);
    }

    [Fact]
    public void TheLevelCompletePanelCountsTheRewardInRealTimeAndLeavingReturnsToFreeRoam()
    {
        Save();
        StartLevel("Level1Zone");
        // Time.timeScale is 0 after the win, so the panel counts on real time: 0.3 seconds in it
        // shows a partial value between 5 and 245, and by 1.3 seconds it reads 250.
        Run("enter L1CP1Marker", "enter L1CP2Marker", "enter L1CP3Marker", "wait 0.3");
        int counted = int.Parse(TextOf("CashText"));
        Assert.InRange(counted, 5, 245);
        Run("wait 1");
        Assert.Equal("250", TextOf("CashText"));

        // The double reward button starts the count again from a low value up to 250; the coin
        // balance stays 250 in this run.
        Run("click DoubleRewardBtn", "wait 0.1");
        Assert.InRange(int.Parse(TextOf("CashText")), 5, 245);
        Run("wait 1");
        Assert.Equal("250", TextOf("CashText"));
        Assert.Equal(250, SaveData.Instance.Coins);

        // Leaving restores time, hides the level and shows the level start points again for free
        // roam.
        Run("click CompleteLeaveBtn", "wait 0");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("LevelCompletePanel"));
        Assert.False(Shown("Level1"));
        Assert.True(Shown("LevelStartPoints"));
    }
}
