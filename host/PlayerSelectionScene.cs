/*
 * Builds the garage scene. One Garage object carries the selection controller and six
 * customisation and upgrade components, and every screen and button below is wired straight into
 * their fields and handlers. Camera framing points and the colour picker are made first because
 * paint, vinyl and LED take references to them. The cars follow, because the selection controller
 * holds them as PlayerAttributes. Screens switch through buttons that chain Kit.Show and Kit.Hide
 * with handler calls, which run in the order listed.
 */
using Assets.Elenesski.Camera.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The garage: ten cars, one object holding the garage scripts, and a screen with a button for
/// every handler they have.
/// </summary>
public static class PlayerSelectionScene
{
    /// <summary>
    /// Order matters twice here. Each component exists before any button binds its handlers, and
    /// within a screen the order of the Kit calls decides the child indices noted in the comments.
    /// </summary>
    public static void Build()
    {
        // One EventSystem for the scene; the garage buttons depend on it to receive taps.
        Kit.Obj("EventSystem").AddComponent<EventSystem>();
        GameObject garage = Kit.Obj("Garage");
        // All seven garage components share the Garage object and are filled in below.
        GSF_PlayerSelection selection = garage.AddComponent<GSF_PlayerSelection>();
        MetalWork metal = garage.AddComponent<MetalWork>();
        PaintWork paint = garage.AddComponent<PaintWork>();
        VinylScreenWork vinyl = garage.AddComponent<VinylScreenWork>();
        LEDWork led = garage.AddComponent<LEDWork>();
        UpgradeWork upgrade = garage.AddComponent<UpgradeWork>();
        GemGarage gemGarage = garage.AddComponent<GemGarage>();

        // Camera, its framing points and the colour picker.
        GameObject camera = Kit.At("GarageCamera", null, 0, 2, -6);
        camera.AddComponent<GenericMoveCamera>();
        GameObject views = Kit.Obj("CameraViews");
        // CameraInit is at the camera's own starting point (0, 2, −6), so paint, vinyl and LED all
        // share this one start framing.
        GameObject initView = Kit.At("CameraInit", views, 0, 2, -6);
        // Five framing points in the part order body, hood, roof, rims, calipers. Paint takes the
        // whole array, and LED takes index 3.
        GameObject[] partViews =
        {
            Kit.At("CameraBody", views, 3, 1.5f, -3), Kit.At("CameraHood", views, 0, 2, -3), Kit.At("CameraRoof", views, 0, 3.5f, -2),
            Kit.At("CameraRims", views, 2.5f, 0.6f, -1), Kit.At("CameraCalipers", views, 2.5f, 0.5f, 1)
        };
        // Only the body view is turned, 10 degrees down and −45 about y; the others keep no
        // rotation.
        partViews[0].transform.localRotation = Quaternion.Euler(10, -45, 0);
        GameObject closeView = Kit.At("CameraClose", views, -3, 1.5f, -3);
        // One inactive picker root, shared by paint, vinyl and LED.
        GameObject picker = Kit.Obj("ColorPicker", null, false);
        picker.AddComponent<ColorPickerTriangle>();
        // Picker positions in the same part order as partViews.
        GameObject[] pickerViews =
        {
            Kit.At("PickerBody", views, 1, 0, 0), Kit.At("PickerHood", views, 1, 0.5f, 0), Kit.At("PickerRoof", views, 1, 1, 0),
            Kit.At("PickerRims", views, 1.5f, 0, 0), Kit.At("PickerCalipers", views, 1.5f, 0.5f, 0)
        };
        // Only vinyl takes this side position, through ColorPickerPos.
        GameObject pickerView = Kit.At("PickerSide", views, -1, 0, 0);

        // The cars: four bought with coins, three with gems, two by videos.
        GameObject cars = Kit.Obj("Cars");
        selection.Players = new PlayerAttributes[10];
        for (int i = 0; i < 10; i++)
        {
            // Stats move in steps with i: car 0 has speed 50, handling 70 and acceleration 40,
            // while car 9 has 95, 43 and 94. PriceCoins is 1000·i and PriceGems 5·i, so car 9
            // lists 9000 and 45. RWCount is i − 5, which is 3 for car 8 and 4 for car 9. The six
            // upgrade prices are the same for every car.
            selection.Players[i] = new PlayerAttributes
            {
                PlayerObject = Kit.Car("Car" + i, i, cars, false),
                Speed = 50 + 5 * i,
                Handling = 70 - 3 * i,
                Acceleration = 40 + 6 * i,
                CoinsBuy = i >= 1 && i <= 4,
                PriceCoins = 1000 * i,
                GemsBuy = i >= 4 && i <= 7,
                PriceGems = 5 * i,
                RWBuy = i >= 8,
                RWCount = i - 5,
                EnginePrice = 500,
                TurboPrice = 400,
                TirePrice = 300,
                TransPrice = 450,
                SuspensionPrice = 350,
                NitroPrice = 600
            };
        }

        GameObject canvas = Kit.Obj("Canvas");
        selection.coins = new Sprite("CoinIcon");
        selection.gems = new Sprite("GemIcon");
        selection.PreviousScene = Scenes.SplashScreen;
        selection.NextScene = Scenes.GamePlay;
        selection.SequenceID = 1;
        selection.LoadingSequence = true;
        selection.LoadingSequenceID = 2;

        // Screens the buttons below open and close.
        GameObject main = Kit.Obj("MainScreen", canvas);
        GameObject customize = Kit.Obj("CustomizeScreen", canvas, false);
        GameObject upgradeScreen = Kit.Obj("UpgradeScreen", canvas, false);
        GameObject premium = Kit.Obj("PremiumScreen", canvas, false);
        GameObject store = Kit.Obj("StoreScreen", canvas, false);
        GameObject gemStore = Kit.Obj("GemStoreScreen", canvas, false);
        GameObject mode = Kit.Obj("ModeScreen", canvas);
        GameObject paintScreen = Kit.Obj("PaintScreen", canvas, false);
        GameObject metalScreen = Kit.Obj("MetalScreen", canvas, false);
        GameObject vinylScreen = Kit.Obj("VinylScreen", canvas, false);
        GameObject ledScreen = Kit.Obj("LEDScreen", canvas, false);

        // Main screen.
        selection.MainCoinsTxt = Kit.Label("MainCoins", main);
        selection.MainGemsTxt = Kit.Label("MainGems", main);
        selection.BestDrift = Kit.Label("BestDrift", main);
        selection.BestJump = Kit.Label("BestJump", main);
        // Stat bars plus previous and next buttons bound to the selection controller.
        selection.Selection_UI = new Selection_Elements
        {
            Speed_Bar = Kit.Picture("SpeedBar", main),
            Handling_Bar = Kit.Picture("HandlingBar", main),
            Acceleration_Bar = Kit.Picture("AccelerationBar", main),
            PrevBtn = Kit.Btn("PrevBtn", main, selection.Previous),
            NextBtn = Kit.Btn("NextBtn", main, selection.Next)
        };
        // ModePanel starts one screen height below centre (y −1080), the same place as
        // ModePanelOut, while ModePanelIn marks the centre. The mode buttons are its children, so
        // they sit with it.
        GameObject modePanel = Kit.At("ModePanel", mode, 0, -Kit.ScreenSize.y, 0);
        selection.ModeScreen = mode;
        selection.BgTo = Kit.At("ModePanelIn", mode, 0, 0, 0);
        selection.BgFrom = Kit.At("ModePanelOut", mode, 0, -Kit.ScreenSize.y, 0);
        // GetComponent is used because the PlayBtn field takes the Button, not its object.
        selection.Selection_UI.PlayBtn = Kit.Btn("PlayBtn", main, selection.ModeSelection).GetComponent<Button>();
        // Hides main, shows customise, then refreshes the customise balance labels, in that order.
        selection.CustomizeBtn = Kit.Btn("CustomizeBtn", main, Kit.Hide(main), Kit.Show(customize), selection.UpdateCurrencyCustom);
        // Shows the upgrade screen, then runs UpdateClick and UpdateText.
        selection.UpgradeBtn = Kit.Btn("UpgradeBtn", main, Kit.Show(upgradeScreen), upgrade.UpdateClick, upgrade.UpdateText);
        // Each buy button carries its price label, or videos-left label, as a child.
        selection.CoinsBuyBtn = Kit.Btn("CoinsBuyBtn", main, selection.BuyBtnCoins);
        Kit.Label("CoinsPrice", selection.CoinsBuyBtn);
        selection.GemsBuyBtn = Kit.Btn("GemsBuyBtn", main, selection.BuyBtnGems);
        Kit.Label("GemsPrice", selection.GemsBuyBtn);
        selection.RWBuyBtn = Kit.Btn("VideoBuyBtn", main, gemGarage.RWBtnCar);
        Kit.Label("VideosLeft", selection.RWBuyBtn);
        // The lock object starts active on the main screen.
        selection.Lock = Kit.Obj("Lock", main);
        Kit.Btn("BackBtn", main, selection.BackBtn);
        selection.PremiumBtn = Kit.Btn("PremiumBtn", main, Kit.Show(premium));
        Kit.Btn("StoreBtn", main, Kit.Show(store), selection.UpdateStoreCurrency);
        Kit.Btn("GemStoreBtn", main, Kit.Show(gemStore), selection.UpdateStoreGemsCurrency);

        // Mode screen and loading.
        Kit.Btn("FreeModeBtn", modePanel, selection.PlayLevelFreeMode);
        Kit.Btn("TrafficModeBtn", modePanel, selection.PlayLevelTrafficMode);
        Kit.Btn("ModeBackBtn", modePanel, selection.ModeSelectionback);
        // The loading screen is created active, with a Slider on its FillBar child.
        selection.Selection_UI.LoadingScreen = Kit.Obj("LoadingScreen", canvas);
        selection.Selection_UI.FillBar = Kit.Obj("FillBar", selection.Selection_UI.LoadingScreen).AddComponent<Slider>();

        // Notices.
        selection.NotEnough = Kit.Obj("NotEnough", canvas, false);
        Kit.Picture("NotEnoughIcon", selection.NotEnough);
        // A single notice, shared by paint, metal, vinyl and LED through their NotEnough fields.
        GameObject customNotEnough = Kit.Obj("CustomNotEnough", canvas, false);
        Kit.Label("CustomNotEnoughText", customNotEnough, "Not enough coins");
        gemGarage.GemScreen = Kit.Obj("GemScreen", canvas, false);
        Kit.Label("GemScreenText", gemGarage.GemScreen, "+1 Gem");
        // GemGarage gets the selection controller through PS.
        gemGarage.PS = selection;

        // Stores: premium and gem packs through billing, a gem for a video.
        Kit.Btn("PremiumBuyBtn", premium, () => Billing.Purchase("premium", selection.PremiumPurchase));
        Kit.Btn("PremiumCloseBtn", premium, Kit.Hide(premium));
        selection.PremiumScreen = premium;
        selection.StoreCoins = Kit.Label("StoreCoins", store);
        selection.StoreGems = Kit.Label("StoreGems", store);
        Kit.Btn("StoreCloseBtn", store, Kit.Hide(store));
        selection.StoreGemCoins = Kit.Label("StoreGemCoins", gemStore);
        selection.StoreGemGems = Kit.Label("StoreGemGems", gemStore);
        Kit.Btn("GemPack10Btn", gemStore, () => Billing.Purchase("gems_10", () => selection.Gems(10)));
        Kit.Btn("GemPack50Btn", gemStore, () => Billing.Purchase("gems_50", () => selection.Gems(50)));
        Kit.Btn("GemVideoBtn", gemStore, gemGarage.RWBtnGems);
        Kit.Btn("GemStoreCloseBtn", gemStore, Kit.Hide(gemStore));

        // Customise screen.
        selection.CustomCoinsTxt = Kit.Label("CustomCoins", customize);
        selection.CustomGemsTxt = Kit.Label("CustomGems", customize);
        // Paint, metal and vinyl open over the customise screen, while LED hides customise first,
        // then shows its own screen and runs LEDBtn.
        Kit.Btn("PaintBtn", customize, Kit.Show(paintScreen));
        Kit.Btn("MetalBtn", customize, Kit.Show(metalScreen));
        Kit.Btn("VinylBtn", customize, Kit.Show(vinylScreen));
        Kit.Btn("LEDBtn", customize, Kit.Hide(customize), Kit.Show(ledScreen), led.LEDBtn);
        // Back hides customise, shows main, then refreshes the main balance labels.
        Kit.Btn("CustomizeBackBtn", customize, Kit.Hide(customize), Kit.Show(main), selection.UpdateCurrencyMain);

        // Paint: child 0 slides, child 1 shows while a part is painted.
        paint.playerSelection = selection;
        paint.Camera = camera;
        paint.CameraAngles = partViews;
        paint.CameraInitPos = initView;
        paint.ColorPicker = picker;
        paint.ColorPickerAngles = pickerViews;
        paint.Paint = paintScreen;
        // PaintPanel is made first so it is child 0 and PaintPartPanel second so it is child 1;
        // the out and in markers follow as children 2 and 3.
        GameObject paintPanel = Kit.Obj("PaintPanel", paintScreen);
        GameObject paintPart = Kit.Obj("PaintPartPanel", paintScreen, false);
        // The out marker sits one screen width to the left (x −1920), and the in marker at centre.
        paint.BgPos = Kit.At("PaintPanelOut", paintScreen, -Kit.ScreenSize.x, 0, 0);
        paint.BgBackPos = Kit.At("PaintPanelIn", paintScreen, 0, 0, 0);
        Kit.Btn("BodyPaintBtn", paintPanel, paint.FullBodyPaint);
        Kit.Btn("HoodPaintBtn", paintPanel, paint.HoodPaint);
        Kit.Btn("RoofPaintBtn", paintPanel, paint.RoofPaint);
        Kit.Btn("RimPaintBtn", paintPanel, paint.RimPaint);
        Kit.Btn("CaliperPaintBtn", paintPanel, paint.CalliperPaint);
        paint.CostText = Kit.Label("PaintCost", paintPart);
        // The install button passes 0 to InstallPaint.
        Kit.Btn("PaintInstallBtn", paintPart, () => paint.InstallPaint(0));
        Kit.Btn("PaintBackBtn", paintPart, paint.Back);
        paint.BackBtn = Kit.Btn("PaintScreenBackBtn", paintScreen, Kit.Hide(paintScreen));
        // Paint prices: body 1000, hood and roof 400, rims 300, calipers 200.
        paint.PriceFullBody = 1000;
        paint.PriceHood = 400;
        paint.PriceRoof = 400;
        paint.PriceRim = 300;
        paint.PriceCaliper = 200;
        // Yes runs paint.Yes and then UpdateCurrencyCustom, so the balance labels refresh after
        // the paint step. The dialog's button holder comes back through out and becomes
        // paint.other.
        paint.ConfirmationScreen = Confirm("Paint", canvas, out paint.PriceText, out paint.BankTxt, paint.No, out GameObject paintButtons, paint.Yes, selection.UpdateCurrencyCustom);
        paint.NotEnough = customNotEnough;
        paint.other = new[] { paintButtons };

        // Metal finish: child 0 slides, child 1 shows while a part is open.
        metal.playerSelection = selection;
        metal.startClr = new Color(0.85f, 0.85f, 0.9f);
        metal.MetalPlatnig = metalScreen;
        // MetalPanel is child 0 and MetalPartPanel child 1 of the metal screen.
        GameObject metalPanel = Kit.Obj("MetalPanel", metalScreen);
        GameObject metalPart = Kit.Obj("MetalPartPanel", metalScreen, false);
        metal.BgPos = Kit.At("MetalPanelOut", metalScreen, -Kit.ScreenSize.x, 0, 0);
        metal.BgBackPos = Kit.At("MetalPanelIn", metalScreen, 0, 0, 0);
        Kit.Btn("MetalBodyBtn", metalPanel, metal.FullBodyMetal);
        Kit.Btn("MetalHoodBtn", metalPanel, metal.HoodMetal);
        Kit.Btn("MetalRoofBtn", metalPanel, metal.RoofMetal);
        metal.LayOut = Kit.Obj("MetalLayout", metalPart).transform;
        Kit.Btn("MetalUpBtn", metalPart, metal.ArrowUp);
        Kit.Btn("MetalDownBtn", metalPart, metal.ArrowDown);
        Kit.Btn("MetalBackBtn", metalPart, metal.BackBtn);
        // Premium, cost and apply start hidden. The cost holder has no Button and only carries its
        // label.
        metal.PremiumBtn = Kit.Hidden(Kit.Btn("MetalPremiumBtn", metalPart, Kit.Show(premium)));
        metal.CostBtn = Kit.Hidden(Kit.Obj("MetalCostBtn", metalPart));
        metal.CostText = Kit.Label("MetalCost", metal.CostBtn);
        metal.ApplyBtn = Kit.Hidden(Kit.Btn("MetalApplyBtn", metalPart, metal.Install));
        metal.BackBtnObj = Kit.Btn("MetalScreenBackBtn", metalScreen, Kit.Hide(metalScreen));
        // Metal prices: body 2000, hood and roof 800.
        metal.MetalFullBodyPrice = 2000;
        metal.MetalHoodPrice = 800;
        metal.MetalRoofPrice = 800;
        metal.ConfirmationScreen = Confirm("Metal", canvas, out metal.PriceText, out metal.BankTxt, metal.No, out GameObject metalButtons, metal.Yes, selection.UpdateCurrencyCustom);
        metal.NotEnough = customNotEnough;
        metal.other = new[] { metalButtons };

        // Vinyls: child 0 slides, child 2 holds the browsing controls.
        vinyl.playerSelection = selection;
        vinyl.VinylScreen = vinylScreen;
        vinyl.Cameraa = camera;
        vinyl.cameraPos = closeView;
        vinyl.InitCameraPos = initView;
        vinyl.ColorPicker = picker;
        vinyl.ColorPickerPos = pickerView;
        vinyl.StartClr = Color.white;
        // VinylPanel is child 0, the screen back button child 1 and VinylPartPanel child 2, which
        // is why the back button is made between the two panels.
        GameObject vinylPanel = Kit.Obj("VinylPanel", vinylScreen);
        vinyl.BackBtnObj = Kit.Btn("VinylScreenBackBtn", vinylScreen, Kit.Hide(vinylScreen));
        GameObject vinylPart = Kit.Obj("VinylPartPanel", vinylScreen, false);
        // BgTo is the out position at x −1920, and BgFrom the centre.
        vinyl.BgTo = Kit.At("VinylPanelOut", vinylScreen, -Kit.ScreenSize.x, 0, 0);
        vinyl.BgFrom = Kit.At("VinylPanelIn", vinylScreen, 0, 0, 0);
        // Each style button shows the part panel first, then calls its style handler.
        Kit.Btn("PlainVinylBtn", vinylPanel, Kit.Show(vinylPart), vinyl.PlainVinyl);
        Kit.Btn("ColorfulVinylBtn", vinylPanel, Kit.Show(vinylPart), vinyl.ClrfulVinyl);
        Kit.Btn("CamoVinylBtn", vinylPanel, Kit.Show(vinylPart), vinyl.Camaflog);
        vinyl.SimpleLayout = Kit.Obj("VinylLayout", vinylPart).transform;
        vinyl.ArrowUpp = Kit.Hidden(Kit.Btn("VinylUpBtn", vinylPart, vinyl.ArrowUp));
        vinyl.ArrowDownn = Kit.Hidden(Kit.Btn("VinylDownBtn", vinylPart, vinyl.ArrowDown));
        // Back runs the vinyl handler before hiding the part panel.
        Kit.Btn("VinylBackBtn", vinylPart, vinyl.BackBtn, Kit.Hide(vinylPart));
        vinyl.PremiumBtn = Kit.Hidden(Kit.Btn("VinylPremiumBtn", vinylPart, Kit.Show(premium)));
        vinyl.CostBtn = Kit.Hidden(Kit.Obj("VinylCostBtn", vinylPart));
        vinyl.CostText = Kit.Label("VinylCost", vinyl.CostBtn);
        vinyl.ApplyBtn = Kit.Hidden(Kit.Btn("VinylApplyBtn", vinylPart, vinyl.Install));
        // Vinyl prices: simple 500, colourful 700, camo 900.
        vinyl.VinylSimplePrice = 500;
        vinyl.VinylClrPrice = 700;
        vinyl.CamaflogPrice = 900;
        vinyl.ConfirmationScreen = Confirm("Vinyl", canvas, out vinyl.PriceText, out vinyl.BankTxt, vinyl.No, out GameObject vinylButtons, vinyl.Yes, selection.UpdateCurrencyCustom);
        vinyl.NotEnough = customNotEnough;
        vinyl.other = new[] { vinylButtons };

        // LED underglow.
        led.playerSelection = selection;
        led.Cameraa = camera;
        // LED has no framing point of its own; it reuses the rims view (index 3) and the rims
        // picker position.
        led.cameraPos = partViews[3];
        led.InitCameraPos = initView;
        led.ColorPicker = picker;
        led.ColorPickerPos = pickerViews[3];
        // The LED colour starts at cyan (0, 1, 1).
        led.StartClr = new Color(0, 1, 1);
        led.LEDScreen = ledScreen;
        led.customizeScreen = customize;
        led.PremiumBtn = Kit.Hidden(Kit.Btn("LEDPremiumBtn", ledScreen, Kit.Show(premium)));
        led.CostBtn = Kit.Hidden(Kit.Obj("LEDCostBtn", ledScreen));
        led.CostText = Kit.Label("LEDCost", led.CostBtn);
        led.ApplyBtn = Kit.Hidden(Kit.Btn("LEDApplyBtn", ledScreen, led.Install));
        // Back runs the LED handler, hides the LED screen and then shows customise again.
        Kit.Btn("LEDBackBtn", ledScreen, led.BackBtn, Kit.Hide(ledScreen), Kit.Show(customize));
        led.LEDPrice = 1500;
        led.ConfirmationScreen = Confirm("LED", canvas, out led.PriceText, out led.BankTxt, led.No, out GameObject ledButtons, led.Yes, selection.UpdateCurrencyCustom);
        led.NotEnough = customNotEnough;
        led.other = new[] { ledButtons };

        // Upgrades: child 1 slides in and out.
        upgrade.playerSelection = selection;
        upgrade.UpgradeScreen = upgradeScreen;
        // The title is made first so that UpgradePanel becomes child 1 of the upgrade screen.
        Kit.Label("UpgradeTitle", upgradeScreen, "Upgrade");
        // The panel starts one screen width to the right (x 1920), the same place as
        // UpgradePanelOut, with UpgradePanelIn at centre.
        GameObject upgradePanel = Kit.At("UpgradePanel", upgradeScreen, Kit.ScreenSize.x, 0, 0);
        upgrade.BgTo = Kit.At("UpgradePanelIn", upgradeScreen, 0, 0, 0);
        upgrade.BgFrom = Kit.At("UpgradePanelOut", upgradeScreen, Kit.ScreenSize.x, 0, 0);
        // Every label sits inside the panel, so all of them move with it.
        upgrade.CoinsText = Kit.Label("UpgradeCoins", upgradePanel);
        upgrade.GemsText = Kit.Label("UpgradeGems", upgradePanel);
        upgrade.EngineLevel = Kit.Label("EngineLevel", upgradePanel);
        upgrade.EnginePrice = Kit.Label("EnginePrice", upgradePanel);
        upgrade.TurboLevel = Kit.Label("TurboLevel", upgradePanel);
        upgrade.TurboPrice = Kit.Label("TurboPrice", upgradePanel);
        upgrade.TireLevel = Kit.Label("TireLevel", upgradePanel);
        upgrade.TirePrice = Kit.Label("TirePrice", upgradePanel);
        upgrade.TransmissionLevel = Kit.Label("TransmissionLevel", upgradePanel);
        upgrade.TransmissionPrice = Kit.Label("TransmissionPrice", upgradePanel);
        upgrade.SuspensionLevel = Kit.Label("SuspensionLevel", upgradePanel);
        upgrade.SuspensionPrice = Kit.Label("SuspensionPrice", upgradePanel);
        upgrade.NitroLevel = Kit.Label("NitroLevel", upgradePanel);
        upgrade.NitroPrice = Kit.Label("NitroPrice", upgradePanel);
        Kit.Btn("EngineBtn", upgradePanel, upgrade.EngineClick);
        Kit.Btn("TurboBtn", upgradePanel, upgrade.TurboClick);
        Kit.Btn("TireBtn", upgradePanel, upgrade.TireClick);
        Kit.Btn("TransmissionBtn", upgradePanel, upgrade.TransClick);
        Kit.Btn("SuspensionBtn", upgradePanel, upgrade.SusClick);
        Kit.Btn("NitroBtn", upgradePanel, upgrade.NitroClick);
        // Back runs the upgrade handler, then refreshes the main balance labels.
        Kit.Btn("UpgradeBackBtn", upgradePanel, upgrade.BackBtn, selection.UpdateCurrencyMain);
    }

    /// <summary>
    /// A confirmation dialog: price, balance, and the yes and no buttons under one holder; yes runs
    /// each of its calls in order.
    /// </summary>
    static GameObject Confirm(string part, GameObject canvas, out Text price, out Text bank, UnityEngine.Events.UnityAction no, out GameObject buttons, params UnityEngine.Events.UnityAction[] yes)
    {
        // The dialog starts hidden, and part prefixes every name: "Paint" gives PaintConfirm,
        // PaintPrice, PaintBank, PaintYesBtn and PaintNoBtn. The price and bank labels come back
        // through out so the caller stores them on its own component.
        GameObject dialog = Kit.Obj(part + "Confirm", canvas, false);
        price = Kit.Label(part + "Price", dialog);
        bank = Kit.Label(part + "Bank", dialog);
        buttons = Kit.Obj(part + "ConfirmButtons", dialog);
        // Yes takes every call in the order given; No takes the single no call.
        Kit.Btn(part + "YesBtn", buttons, yes);
        Kit.Btn(part + "NoBtn", buttons, no);
        return dialog;
    }
}
