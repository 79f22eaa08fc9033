/*
 * Tests the car customisation screens of the player selection scene: paint, metal finishes, vinyls
 * and LED underglow. Each one is previewed on the car, then bought with coins or dropped with
 * Back, and the bought look must then show in the garage and on the gameplay car. Each test seeds
 * the save data before starting a scene, drives the scene with Run command strings of clicks,
 * colour picks and waits, and then checks the car's material parts, which panels are shown, the
 * on-screen texts and the saved record. Metal, vinyl and LED each offer a premium button in place
 * of the apply button until Premium is set.
 */
using UnityEngine;
using Xunit;

public class CustomisationTests : SceneTest
{
    /// <summary>
    /// Pure red, green and blue, so a pick such as "pick 0 0 1" can be checked against Blue.
    /// </summary>
    static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0), Blue = new Color(0, 0, 1);

    [Fact]
    public void PaintPreviewsThePickedColourAndYesBuysIt()
    {
        // The body is seeded red with the metal flag on, so the picker must open on red, and the
        // purchase must clear the metal flag.
        Save(coins: 1500).CarData[0].FullBody = Red;
        SaveData.Instance.CarData[0].MetalBoolFullBody = true;
        Start(Scenes.PlayerSelection);
        Run("click CustomizeBtn", "click PaintBtn", "click BodyPaintBtn");
        Assert.Equal(Red, Get<ColorPickerTriangle>("ColorPicker").TheColor);
        Assert.True(Shown("PaintPartPanel"));

        // Picking blue previews on both body and roof and drops the metal look: metallic goes to 0
        // and the texture goes back to the car's own main texture.
        Run("pick 0 0 1");
        Assert.Equal(Blue, Part("Car0", "_Body").color);
        Assert.Equal(Blue, Part("Car0", "_Roof").color);
        Assert.Equal(0f, Part("Car0", "_Body").GetFloat("_Metallic"));
        Assert.Equal("Car0_Main", Part("Car0", "_Body").GetTexture("_MainTex").name);

        Run("click PaintInstallBtn");
        Assert.Equal("1000", TextOf("PaintPrice"));
        Assert.Equal("1500", TextOf("PaintBank"));
        // No closes the confirmation but keeps the blue preview on the car.
        Run("click PaintNoBtn");
        Assert.False(Shown("PaintConfirm"));
        Assert.Equal(Blue, Part("Car0", "_Body").color);

        // 1500 coins less the 1000 price leaves 500, which must show in CustomCoins and, after
        // leaving the customise screen, in MainCoins. The half-second wait lets the garage camera
        // return to CameraInit's position.
        Run("click PaintInstallBtn", "click PaintYesBtn", "wait 0.5");
        CarsData saved = Saved().CarData[0];
        Assert.Equal(500, Saved().Coins);
        Assert.Equal(Blue, saved.FullBody);
        Assert.Equal(Blue, saved.Roof);
        Assert.False(saved.MetalBoolFullBody);
        Assert.False(Shown("PaintConfirm"));
        Assert.False(Shown("ColorPicker"));
        Assert.Equal(Find("CameraInit").transform.position, Find("GarageCamera").transform.position);
        Assert.Equal(Blue, Part("Car0", "_Body").color);
        Assert.Equal("500", TextOf("CustomCoins"));
        Run("click CustomizeBackBtn");
        Assert.Equal("500", TextOf("MainCoins"));
    }

    [Fact]
    public void PaintWithTooFewCoinsShowsTheNoticeAndBackRestoresTheSavedLook()
    {
        Save(coins: 100).CarData[0].Hood = Red;
        Start(Scenes.PlayerSelection);
        // With 100 coins against the paint price, Yes must change neither the coins nor the saved
        // red hood. It shows the not-enough notice in place of the confirm buttons until the 1.5
        // second wait has passed.
        Run("click CustomizeBtn", "click PaintBtn", "click HoodPaintBtn", "pick 0 1 0", "click PaintInstallBtn", "click PaintYesBtn");

        Assert.Equal(100, SaveData.Instance.Coins);
        Assert.Equal(Red, SaveData.Instance.CarData[0].Hood);
        Assert.True(Shown("CustomNotEnough"));
        Assert.False(Shown("PaintConfirmButtons"));
        Run("wait 1.5");
        Assert.False(Shown("CustomNotEnough"));
        Assert.True(Shown("PaintConfirmButtons"));

        Run("click PaintNoBtn");
        Assert.Equal(Green, Part("Car0", "_Hood").color);
        // No keeps the green preview, and only Back puts the saved red back and hands the camera
        // back to GenericMoveCamera.
        Run("click PaintBackBtn", "wait 0");
        Assert.Equal(Red, Part("Car0", "_Hood").color);
        Assert.False(Shown("PaintPartPanel"));
        Assert.True(Get<Assets.Elenesski.Camera.Utilities.GenericMoveCamera>("GarageCamera").enabled);

        // The metal flag is written to the live save data after the scene has started, so Back
        // must read the save at that moment. A full-body metal finish then shows as Metal3 with
        // metallic 1 on the hood and also on the roof.
        SaveData.Instance.CarData[0].MetalBoolFullBody = true;
        SaveData.Instance.CarData[0].MetalFullBody = 3;
        Run("wait 0.5", "click HoodPaintBtn", "pick 0 1 0", "click PaintBackBtn", "wait 0.5", "click RoofPaintBtn", "pick 0 1 0", "click PaintBackBtn");
        Assert.Equal("Metal3", Part("Car0", "_Hood").GetTexture("_MainTex").name);
        Assert.Equal(1f, Part("Car0", "_Hood").GetFloat("_Metallic"));
        Assert.Equal("Metal3", Part("Car0", "_Roof").GetTexture("_MainTex").name);
    }

    [Fact]
    public void PremiumGatesMetalVinylsAndLed()
    {
        Save(coins: 5000);
        Start(Scenes.PlayerSelection);
        // Without Premium, all three screens show their premium button and hide the apply button.
        Run("click CustomizeBtn", "click MetalBtn", "click MetalBodyBtn", "click VinylBtn", "click PlainVinylBtn");
        Assert.True(Shown("MetalPremiumBtn"));
        Assert.False(Shown("MetalApplyBtn"));
        Assert.True(Shown("VinylPremiumBtn"));
        Assert.False(Shown("VinylApplyBtn"));
        Run("click LEDBtn");
        Assert.True(Shown("LEDPremiumBtn"));
        Assert.False(Shown("LEDApplyBtn"));

        SaveData.Instance.Premium = true;
        // Premium is set after the scene started, so the screens must check it each time they
        // open.
        Run("click LEDBackBtn", "click MetalHoodBtn", "click CamoVinylBtn", "click LEDBtn");
        Assert.False(Shown("MetalPremiumBtn"));
        Assert.True(Shown("MetalApplyBtn"));
        Assert.True(Shown("VinylApplyBtn"));
        Assert.True(Shown("LEDApplyBtn"));
        Assert.True(Shown("LEDCostBtn"));
    }

    [Fact]
    public void MetalFinishesBrowseWithinEightAndTheBoughtOneShowsInGarageAndOnTheDrivingCar()
    {
        Save(coins: 3000).Premium = true;
        Start(Scenes.PlayerSelection);
        // Down at the first finish does nothing, and the layout stays at 0.
        Run("click CustomizeBtn", "click MetalBtn", "click MetalBodyBtn", "click MetalDownBtn", "wait 0.5");
        Assert.Equal(0f, Find("MetalLayout").transform.localPosition.y);

        Run("click MetalUpBtn", "click MetalUpBtn", "wait 0.5");
        // Each finish moves the layout 99 up, so index 2 sits at 198. The third argument compares
        // to three decimal places.
        Assert.Equal(2 * 99f, Find("MetalLayout").transform.localPosition.y, 3);
        for (int i = 0; i < 6; i++)
        {
            Run("click MetalUpBtn", "wait 0.5");
        }
        // Two presses and six more make eight from index 0, yet the layout stops at 7 × 99 = 693
        // and Metal7, so the indexes run 0..7. The body finish also shows on the hood.
        Assert.Equal(7 * 99f, Find("MetalLayout").transform.localPosition.y, 3);
        Assert.Equal("Metal7", Part("Car0", "_Hood").GetTexture("_MainTex").name);
        Run("click MetalDownBtn", "wait 0.5");
        Assert.Equal(6 * 99f, Find("MetalLayout").transform.localPosition.y, 3);
        Assert.Equal("Metal6", Part("Car0", "_Body").GetTexture("_MainTex").name);
        Assert.Equal(1f, Part("Car0", "_Body").GetFloat("_Metallic"));

        Run("click MetalApplyBtn");
        Assert.Equal("2000", TextOf("MetalPrice"));
        // 3000 coins less the 2000 price leaves 1000, and the full-body flag and index 6 are
        // saved.
        Run("click MetalYesBtn");
        Assert.Equal(1000, Saved().Coins);
        Assert.True(Saved().CarData[0].MetalBoolFullBody);
        Assert.Equal(6, Saved().CarData[0].MetalFullBody);
        Assert.False(Shown("MetalConfirm"));

        Start(Scenes.PlayerSelection);
        // After a fresh start, the saved full-body finish covers the roof, and the gameplay car
        // loads the same texture with metallic 1.
        Assert.Equal("Metal6", Part("Car0", "_Roof").GetTexture("_MainTex").name);
        Start(Scenes.GamePlay);
        Assert.Equal("Metal6", Part("PlayerCar0", "_Body").GetTexture("_MainTex").name);
        Assert.Equal(1f, Part("PlayerCar0", "_Body").GetFloat("_Metallic"));
    }

    [Fact]
    public void MetalBackRestoresThePlainPaint()
    {
        Save().Premium = true;
        SaveData.Instance.CarData[0].Roof = Green;
        Start(Scenes.PlayerSelection);
        Run("click CustomizeBtn", "click MetalBtn", "click MetalRoofBtn", "click MetalUpBtn");
        // One press up from index 0 previews Metal1 on the roof.
        Assert.Equal("Metal1", Part("Car0", "_Roof").GetTexture("_MainTex").name);

        Run("click MetalBackBtn");

        // Back must restore every part of the plain look: the saved green, metallic 0 and the
        // car's own main texture.
        Assert.Equal(Green, Part("Car0", "_Roof").color);
        Assert.Equal(0f, Part("Car0", "_Roof").GetFloat("_Metallic"));
        Assert.Equal("Car0_Main", Part("Car0", "_Roof").GetTexture("_MainTex").name);
        Assert.False(Shown("MetalPartPanel"));
    }

    [Fact]
    public void VinylsBrowseTintAndYesSavesExactlyOneStyle()
    {
        Save(coins: 1000).Premium = true;
        SaveData.Instance.CarData[0].SimpleVinyl = true;
        Start(Scenes.PlayerSelection);
        Run("click CustomizeBtn", "click VinylBtn", "click ColorfulVinylBtn");
        // Opening the colourful style starts at index 0, where only the up arrow shows.
        Assert.Equal("Colorful0", Part("Car0", "_vinyl").GetTexture("_MainTex").name);
        Assert.True(Shown("VinylUpBtn"));
        Assert.False(Shown("VinylDownBtn"));

        Run("click VinylUpBtn", "pick 1 0 0");
        Assert.Equal("Colorful1", Part("Car0", "_vinyl").GetTexture("_MainTex").name);
        Assert.True(Shown("VinylDownBtn"));
        Assert.Equal(new Color(1, 0, 0, 255), Part("Car0", "_vinyl").color);

        // 1000 coins less 700 leaves 300. Buying keeps exactly one style: the earlier simple vinyl
        // is cleared, and the colourful index and tint are saved.
        Run("click VinylApplyBtn", "click VinylYesBtn");
        CarsData saved = Saved().CarData[0];
        Assert.Equal(300, Saved().Coins);
        Assert.True(saved.ColorfullVinyl);
        Assert.False(saved.SimpleVinyl);
        Assert.False(saved.CamaflogVinyl);
        Assert.Equal(1, saved.ColorfulIndex);
        Assert.Equal(new Color(1, 0, 0, 255), saved.ColorfulVinylColor);
        Assert.False(Shown("VinylPartPanel"));
    }

    [Fact]
    public void VinylArrowsStopAtTheEndsAndBackShowsTheSavedDecalOrNone()
    {
        Save().Premium = true;
        Start(Scenes.PlayerSelection);
        // Adds an object named Car0RearDecal, made with Car0, that has a clear vinyl material. The
        // checks below use it to show that Back updates that material as well.
        Kit.Renderer(Kit.Obj("Car0RearDecal", Find("Car0")), Kit.Mat("Car0_vinyl", Color.clear));
        Run("click CustomizeBtn", "click VinylBtn", "click CamoVinylBtn", "click VinylDownBtn");
        Assert.False(Shown("VinylDownBtn"));
        // Eight presses from index 0 stop at Camo7 and hide the up arrow, and the layout settles
        // at 7 × 99 = 693.
        for (int i = 0; i < 8; i++)
        {
            Run("click VinylUpBtn");
        }
        Assert.False(Shown("VinylUpBtn"));
        Assert.Equal("Camo7", Part("Car0", "_vinyl").GetTexture("_MainTex").name);
        Run("wait 0.5");
        Assert.Equal(7 * 99f, Find("VinylLayout").transform.localPosition.y, 3);

        Run("click VinylBackBtn");
        // No vinyl is saved here, so Back leaves the decal without a texture and fully
        // transparent.
        Assert.Null(Part("Car0RearDecal", "_vinyl").GetTexture("_MainTex"));
        Assert.Equal(0f, Part("Car0RearDecal", "_vinyl").color.a);

        SaveData.Instance.CarData[0].SimpleVinyl = true;
        SaveData.Instance.CarData[0].SimpleIndex = 5;
        SaveData.Instance.CarData[0].SimpleVinylColor = Green;
        Run("wait 0.5", "click PlainVinylBtn", "wait 0.5");
        // Opening the plain style puts the layout back at index 0 even though index 5 is saved.
        // Back then shows the saved Simple5 and its green tint, the decal included.
        Assert.Equal(0f, Find("VinylLayout").transform.localPosition.y, 3);
        Run("click VinylBackBtn");
        Assert.Equal("Simple5", Part("Car0", "_vinyl").GetTexture("_MainTex").name);
        Assert.Equal(Green, Part("Car0RearDecal", "_vinyl").color);
    }

    [Fact]
    public void LedPreviewsThePickedColourAndBackReturnsToTheSavedOne()
    {
        Save(coins: 2000).Premium = true;
        SaveData.Instance.CarData[0].LEDBool = true;
        SaveData.Instance.CarData[0].LED = Green;
        Start(Scenes.PlayerSelection);
        // Picking magenta previews on the _Shadow material and shows the underglow object.
        Run("click CustomizeBtn", "click LEDBtn", "pick 1 0 1");
        Assert.True(Shown("Car0LED"));
        Assert.Equal(new Color(1, 0, 1), Part("Car0", "_Shadow").color);

        Run("click LEDBackBtn");
        Assert.Equal(Green, Part("Car0", "_Shadow").color);

        // 2000 coins less 500 left means an LED price of 1500. After buying, the LED screen closes
        // back to the customise screen.
        Run("click LEDBtn", "pick 1 1 0", "click LEDApplyBtn", "click LEDYesBtn");
        Assert.Equal(500, Saved().Coins);
        Assert.Equal(new Color(1, 1, 0), Saved().CarData[0].LED);
        Assert.True(Saved().CarData[0].LEDBool);
        Assert.Equal(new Color(1, 1, 0), Part("Car0", "_Shadow").color);
        Assert.False(Shown("LEDScreen"));
        Assert.True(Shown("CustomizeScreen"));
    }

    [Fact]
    public void LedBackWithNoneSavedHidesTheUnderglow()
    {
        Save().Premium = true;
        Start(Scenes.PlayerSelection);
        Run("click CustomizeBtn", "click LEDBtn");
        // Entering the LED screen shows the underglow for the preview even though no LED is saved,
        // and Back must hide it again.
        Assert.True(Shown("Car0LED"));

        Run("click LEDBackBtn");

        Assert.False(Shown("Car0LED"));
    }

    [Fact]
    public void TheSavedLookShowsOnEachCarInTheGarageAndOnTheDrivingCar()
    {
        // Car 1 is seeded with every kind of customisation at once, so one look check covers
        // paint, calliper, vinyl, LED, metal, camber and suspension.
        CarsData look = Save().CarData[1];
        look.FullBody = Red;
        look.Calliper = Blue;
        look.SimpleVinyl = true;
        look.SimpleIndex = 3;
        look.SimpleVinylColor = Green;
        look.LEDBool = true;
        look.LED = Blue;
        look.MetalBoolHood = true;
        look.MetalHood = 5;
        look.MetalBoolRoof = true;
        look.MetalRoof = 6;
        look.ChamberVal = -3;
        look.SuspensionVal = 0.3f;
        SaveData.Instance.CarsLock[1] = true;

        Start(Scenes.PlayerSelection);
        // Next moves the garage to Car1, and CurrentPlayer 1 makes gameplay spawn PlayerCar1.
        Run("click NextBtn");
        AssertLook("Car1");

        GameManager.Instance.CurrentPlayer = 1;
        Start(Scenes.GamePlay);
        AssertLook("PlayerCar1");
    }

    static void AssertLook(string car)
    {
        Assert.Equal(Red, Part(car, "_Body").color);
        Assert.Equal(Blue, Part(car, "_Caliper").color);
        Assert.Equal("Simple3", Part(car, "_vinyl").GetTexture("_MainTex").name);
        Assert.Equal(Green, Part(car, "_vinyl").color);
        Assert.True(Shown(car + "LED"));
        Assert.Equal(Blue, Part(car, "_Shadow").color);
        Assert.Equal("Metal5", Part(car, "_Hood").GetTexture("_MainTex").name);
        Assert.Equal(1f, Part(car, "_Hood").GetFloat("_Metallic"));
        Assert.Equal("Metal6", Part(car, "_Roof").GetTexture("_MainTex").name);
        Assert.Equal(new Color(0.85f, 0.85f, 0.9f), Part(car, "_Hood").color);
        foreach (RCC_WheelCollider wheel in Find(car).GetComponentsInChildren<RCC_WheelCollider>())
        {
            Assert.Equal(-3f, wheel.camber);
            Assert.Equal(0.3f, wheel.wheelCollider.suspensionDistance);
        }
    }
}
