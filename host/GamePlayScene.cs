/*
 * Builds the driving scene in one pass as a tree of GameObjects made through Kit, and wires each
 * piece into two controller components that share one object. GamePlayWork receives the HUD,
 * readouts, cars, spawn points and free-roam groups. GSF_GameController receives the timer, end
 * panels, level roots, level times and traffic. Buttons are bound to handlers on those components,
 * or on CashCollector, at the moment they are made, so a component must exist before any button
 * that calls it. Nothing is returned; the scene is the objects left behind.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The driving scene: ten player cars, the camera, the HUD and panels, four levels (plain, drift,
/// stunt, time trial) with their start zones, spawn points and checkpoints, and the world objects
/// of free roam.
/// </summary>
public static class GamePlayScene
{
    /// <summary>
    /// Runs top to bottom in a fixed order. The controllers come first because nearly every later
    /// step stores a reference into work or game, and each Kit call has already parented and
    /// activated its object when it returns.
    /// </summary>
    public static void Build()
    {
        // One EventSystem for the whole scene; the UI buttons below depend on it to receive taps.
        Kit.Obj("EventSystem").AddComponent<EventSystem>();
        GameObject controller = Kit.Obj("GameController");
        // GamePlayWork and GSF_GameController sit on the same GameController object, and both are
        // filled in by the steps below.
        GamePlayWork work = controller.AddComponent<GamePlayWork>();
        GSF_GameController game = controller.AddComponent<GSF_GameController>();
        // The same light grey-blue (0.85, 0.85, 0.9) that the garage gives metal.startClr.
        work.startClr = new Color(0.85f, 0.85f, 0.9f);

        Fader fader = Kit.Obj("Fader").AddComponent<Fader>();
        // The fader's Image goes on the fader's own object and starts as fully transparent black
        // (alpha 0), so it covers nothing until its alpha is raised.
        fader.FadeImage = fader.gameObject.AddComponent<Image>();
        fader.FadeImage.color = new Color(0, 0, 0, 0);
        // A root object placed 3 up and 8 back; with a null parent, At treats the coordinates as
        // world ones.
        work.cameraa = Kit.At("MainCamera", null, 0, 3, -8);
        work.cameraa.AddComponent<RCC_Camera>();

        // HUD, drift and jump readouts, notices.
        GameObject canvas = Kit.Obj("Canvas");
        work.HUD = Kit.Obj("HUD", canvas);
        Kit.Btn("RespawnBtn", work.HUD, work.ReSpawn);
        // The drift mode button is made first so that its icon, frame and label, which starts as
        // Grip, are created as its children.
        GameObject behaviour = Kit.Btn("DriftModeBtn", work.HUD, work.SwitchBehaviour);
        Kit.Picture("DriftModeIcon", behaviour);
        Kit.Picture("DriftModeFrame", behaviour);
        Kit.Label("DriftModeLabel", behaviour, "Grip");
        // The ABS and ECS buttons each get a label as a child, both starting as ON.
        Kit.Label("AbsLabel", Kit.Btn("AbsBtn", work.HUD, work.OnClickAbs), "ON");
        Kit.Label("EcsLabel", Kit.Btn("EcsBtn", work.HUD, work.OnClickECS), "ON");
        Kit.Btn("RepairBtn", work.HUD, work.Repair);
        Kit.Btn("CameraBtn", work.HUD, work.cameraBtn);
        // CheckPoints starts hidden, and its two child labels are made under it, so they show only
        // while it is active.
        work.CheckPoints = Kit.Label("CheckPoints", work.HUD, "", false);
        Kit.Label("CheckPointsPassed", work.CheckPoints.gameObject);
        Kit.Label("CheckPointsTotal", work.CheckPoints.gameObject);
        work.driftMeter = Kit.Obj("DriftMeter", work.HUD, false);
        // The fill starts empty at 0.
        Kit.Picture("DriftFill", work.driftMeter).fillAmount = 0;
        work.ReqDrift = Kit.Label("DriftRequired", work.driftMeter);
        work.DoneDrift = Kit.Label("DriftDone", work.driftMeter);
        // The listeners are attached inside Btn before Hidden deactivates each button, so showing
        // one later needs no further wiring.
        work.NextSpawn = Kit.Hidden(Kit.Btn("SkipBtn", work.HUD, work.NextPoint));
        work.TimeAdd = Kit.Hidden(Kit.Btn("TimeAddBtn", work.HUD, work.AddTime));
        // LeaveLevel on game is bound here and again on both end panels, so all three buttons run
        // the same handler.
        work.Leavebutton = Kit.Hidden(Kit.Btn("LeaveBtn", work.HUD, game.LeaveLevel));
        game.TimerText = Kit.Label("Timer", work.HUD, "", false);
        work.CountDown = Kit.Obj("CountDown", canvas, false);
        Kit.Label("CountDownText", work.CountDown, "3 2 1 GO");
        // DriftText and jump are single shared readouts; every player car below receives the same
        // two Text objects.
        work.DriftText = Readout("Drift", canvas);
        Text jump = Readout("Jump", canvas);
        work.NotEnough = Kit.Obj("NotEnoughGems", canvas, false);
        Kit.Label("NotEnoughGemsText", work.NotEnough, "Not enough gems");
        // Kept in a local because only the gems further down take it.
        GameObject gemScreen = Kit.Obj("GemScreen", canvas, false);
        Kit.Label("GemScreenText", gemScreen, "+1 Gem");

        // Speed trap reward screen and the level end panels.
        work.screen = Kit.Obj("SpeedTrapScreen", canvas, false);
        Kit.Label("SpeedTrapTitle", work.screen, "Speed trap! Collect your reward");
        Kit.Btn("CollectBtn", work.screen, work.GiveReward);
        game.LevelCompletePanel = Kit.Obj("LevelCompletePanel", canvas, false);
        // CashCollector lives on the complete panel, and its three labels are made as the panel's
        // children, so they appear with it; DoubleRewardBtn calls into the same component.
        CashCollector cash = game.LevelCompletePanel.AddComponent<CashCollector>();
        cash.Cash = Kit.Label("CashText", game.LevelCompletePanel);
        cash.coins = Kit.Label("CompleteCoins", game.LevelCompletePanel);
        cash.gems = Kit.Label("CompleteGems", game.LevelCompletePanel);
        Kit.Btn("DoubleRewardBtn", game.LevelCompletePanel, cash.DoubleReward);
        Kit.Btn("CompleteLeaveBtn", game.LevelCompletePanel, game.LeaveLevel);
        Kit.Label("CompleteTitle", game.LevelCompletePanel, "Level Complete");
        game.LevelFailedPanel = Kit.Obj("LevelFailedPanel", canvas, false);
        Kit.Label("FailedTitle", game.LevelFailedPanel, "Level Failed");
        Kit.Btn("FailedLeaveBtn", game.LevelFailedPanel, game.LeaveLevel);

        // The player cars, of which SpawnPlayer shows the chosen one; each is a root, holding its
        // Rigidbody, as GravityZone looks for it there.
        work.PlayerCars = new GameObject[10];
        // Car i takes body colour i from Kit. controllerOnRoot is true here, so the car controller
        // and the Rigidbody added below end up on the same root object.
        for (int i = 0; i < 10; i++)
        {
            GameObject car = Kit.Car("PlayerCar" + i, i, null, true);
            car.tag = "Player";
            car.AddComponent<Rigidbody>().mass = 1000;
            car.AddComponent<Collider>();
            CarScript script = car.AddComponent<CarScript>();
            script.distance = work.DriftText;
            script.JumpDist = jump;
            script.driftMeter = work.driftMeter;
            script.GP = work;
            // Each car is left inactive and stored at index i; it has the same body colours as
            // garage car i, since both scenes build it with Kit.Car and index i.
            car.SetActive(false);
            work.PlayerCars[i] = car;
        }

        // Levels: start zone, panel, spawn point and checkpoints.
        work.LevelStartScreen = Kit.Obj("LevelStartScreen", canvas, false);
        Kit.Picture("LevelHeader", Kit.Obj("LevelHeaderFrame", work.LevelStartScreen));
        Kit.Picture("LevelReward", work.LevelStartScreen);
        Kit.Btn("LevelStartBtn", work.LevelStartScreen, work.StartBtn);
        Kit.Picture("LevelDescription", work.LevelStartScreen);
        work.LevelStartPoints = Kit.Obj("LevelStartPoints");
        GameObject levels = Kit.Obj("Levels");
        // Indexed by i, so the names give sprites such as RaceHeader for level 1 and
        // TimeTrialReward for level 4.
        string[] kinds = { "Race", "Drift", "Stunt", "TimeTrial" };
        work.spawnPoint = new GameObject[4];
        game.Levels = new GameObject[4];
        // Only the fourth entry, the time trial, is non-zero, at 30; the other three are 0.
        game.LevelTimes = new float[] { 0, 0, 0, 30 };
        for (int i = 0; i < 4; i++)
        {
            int level = i + 1;
            // Zones line up along x at 50 per level: level 1 at 50 and level 4 at 200, all under
            // LevelStartPoints.
            LevelStartScript zone = Kit.At("Level" + level + "Zone", work.LevelStartPoints, 50 * level, 0, 0).AddComponent<LevelStartScript>();
            zone.gameObject.AddComponent<Collider>();
            zone.LevelStartScreen = work.LevelStartScreen;
            zone.header = new Sprite(kinds[i] + "Header");
            zone.reward = new Sprite(kinds[i] + "Reward");
            zone.description = new Sprite(kinds[i] + "Description");
            zone.Level = level;
            // 250 per level: 250, 500, 750 and 1000.
            zone.Reward = 250 * level;
            // At most one mode flag is true per level. i 1 is the drift level with 100 required, i
            // 2 the stunt level and i 3 the time trial; i 0 (Race) sets none of them.
            zone.DriftLevel = i == 1;
            zone.LevelDrift = i == 1 ? 100 : 0;
            zone.Stuntlevel = i == 2;
            zone.TimeTrial = i == 3;

            // Each spawn point shares its zone's x and sits at z 100, turned 90 degrees about y.
            work.spawnPoint[i] = Kit.At("Level" + level + "Spawn", levels, 50 * level, 0, 100);
            work.spawnPoint[i].transform.localRotation = Quaternion.Euler(0, 90, 0);
            // The level root starts inactive, with CheckPointScript on it and the checkpoints as
            // its children, so the checkpoints show only with their level.
            game.Levels[i] = Kit.Obj("Level" + level, levels, false);
            game.Levels[i].AddComponent<CheckPointScript>();
            for (int c = 1; c <= 3; c++)
            {
                // Checkpoint c sits 40·c past the level's x at z 100. Level 1 gets x 90, 130 and
                // 170; level 4 gets 240, 280 and 320.
                GameObject point = Kit.At("L" + level + "CP" + c, game.Levels[i], 50 * level + 40 * c, 0, 100);
                point.transform.localRotation = Quaternion.Euler(0, 90, 0);
                GameObject marker = Kit.Obj("L" + level + "CP" + c + "Marker", point);
                marker.AddComponent<LookAtPlayer>();
                // Every marker gets the same GamePlayWork through GP.
                marker.AddComponent<CollisionCheck>().GP = work;
                marker.AddComponent<Collider>();
            }
        }

        // Free roam.
        work.SpeedCams = Kit.Obj("SpeedCams");
        GameObject trap = Kit.At("SpeedTrap1", work.SpeedCams, 0, 0, 200);
        trap.AddComponent<SpeedTrap>().GP = work;
        trap.AddComponent<Collider>();
        Kit.Renderer(trap, Kit.Mat("SpeedCam", Color.white));
        // The flash starts as an inactive child of the trap.
        Kit.Obj("SpeedTrap1Flash", trap, false);
        work.Ramps = Kit.Obj("Ramps");
        Kit.At("Ramp1", work.Ramps, -50, 0, 50);
        work.StreetLights = Kit.Obj("StreetLights");
        for (int i = 1; i <= 2; i++)
        {
            // Two lights at x −20, at z 30 and 60, both tagged Lights.
            GameObject light = Kit.At("StreetLight" + i, work.StreetLights, -20, 0, 30 * i);
            light.tag = "Lights";
            // The light bodies have gravity turned off.
            light.AddComponent<Rigidbody>().useGravity = false;
            light.AddComponent<Collider>();
        }
        work.OtherElements = Kit.Obj("OtherElements");
        for (int i = 1; i <= 2; i++)
        {
            // Gems sit at x 10 and 20, y 1, z 20, and both share the one gemScreen notice.
            GemScript gem = Kit.At("Gem" + i, work.OtherElements, 10 * i, 1, 20).AddComponent<GemScript>();
            gem.GemScreen = gemScreen;
            gem.gameObject.AddComponent<AudioSource>();
            gem.gameObject.AddComponent<Collider>();
            Kit.Renderer(gem.gameObject, Kit.Mat("Gem", new Color(0.2f, 0.9f, 1f)));
        }
        Kit.At("GravityZone", work.OtherElements, 0, 5, 300).AddComponent<GravityZone>();
        GameObject push = Kit.At("PushHurdle", work.OtherElements, 30, 0, 150);
        // The push hurdle's HurdleCollision force is set to 5000.
        push.AddComponent<HurdleCollision>().force = 5000;
        push.AddComponent<Collider>();
        GameObject swing = Kit.At("SwingHurdle", work.OtherElements, -30, 0, 150);
        // The Animator is added but disabled.
        swing.AddComponent<Animator>().enabled = false;
        // The trigger is a grandchild of the swing, under SwingHurdleArm.
        Kit.Obj("SwingHurdleTrigger", Kit.Obj("SwingHurdleArm", swing)).AddComponent<HurdleScript>();
        Kit.At("Windmill", work.OtherElements, 60, 0, -40).AddComponent<RotatableObject>().angleY = 90;
        // The billboard sets isCamera to true, while the flag below keeps the default.
        Kit.At("Billboard", work.OtherElements, 0, 0, 40).AddComponent<LookAtPlayer>().isCamera = true;
        Kit.At("Flag", work.OtherElements, 20, 0, 40).AddComponent<LookAtPlayer>();
        GameObject arrows = Kit.At("RoadArrows", work.OtherElements, 0, 0.1f, 60);
        arrows.AddComponent<ArrowsEffect>();
        for (int i = 1; i <= 2; i++)
        {
            // Local z 5 and 10 under RoadArrows, which puts them at world z 65 and 70 when the
            // parent has no rotation or scale.
            GameObject arrow = Kit.At("Arrow" + i, arrows, 0, 0, 5 * i);
            // Mat makes a new material on every call, so each arrow gets its own rather than a
            // shared one.
            Kit.Renderer(arrow, Kit.Mat("Arrow", Color.white));
            arrow.AddComponent<MoveMat>().speed = 0.5f;
        }

        // Traffic, shown in traffic mode only.
        game.Traffic = Kit.Obj("Traffic", null, false);
        GameObject container = Kit.Obj("TrafficCarsContainer", game.Traffic);
        for (int i = 1; i <= 3; i++)
        {
            // Three traffic cars at x 8, 16 and 24, z 80, under the inactive Traffic root.
            Kit.Renderer(Kit.At("TrafficCar" + i, container, 8 * i, 0, 80), Kit.Mat("TrafficCar", new Color(0.5f, 0.5f, 0.5f)));
        }
    }

    /// <summary>
    /// A hidden readout with a label as child 0 and an inactive coins text as child 1.
    /// </summary>
    static Text Readout(string kind, GameObject canvas)
    {
        // For the kind Drift, this makes DriftDistance, showing "0", with DriftLabel and
        // DriftCoins as its children; the distance text is what the cars receive.
        Text readout = Kit.Label(kind + "Distance", canvas, "0", false);
        Kit.Label(kind + "Label", readout.gameObject);
        Kit.Label(kind + "Coins", readout.gameObject, "0 Coins", false);
        return readout;
    }
}
