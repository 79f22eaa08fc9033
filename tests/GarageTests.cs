/*
 * Scene tests for the splash screen and the garage scene: they seed or clear progress, start a
 * scene, press buttons through Run, and check SaveData both in memory and through Saved(), along
 * with UI text and the log lines written to Output. They fix the startup path from the splash
 * screen to PlayerSelection and how CarData colours are seeded. They also cover car browsing, the
 * three ways to unlock a car, the gem and premium stores, interstitial ads, the mode panel and
 * loading screen, and upgrade prices. Each ten entry car array is indexed by car number.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : SceneTest
{
    [Fact]
    public void SplashLoadsProgressStartsAnalyticsAndGoesOnToTheGarage()
    {
        // Progress is written with SaveProgress, then the in-memory copy and the Initialized flag
        // are cleared, so the asserts below can only pass if the splash screen reads the saved
        // progress back.
        Save(coins: 77).CarData[2].FullBody = new Color(0.1f, 0.2f, 0.3f);
        SaveData.Instance.CarsLock[4] = true;
        GSF_SaveLoad.SaveProgress();
        SaveData.Instance = null;
        GameManager.Instance.Initialized = false;

        Start(Scenes.SplashScreen);

        Assert.Equal(77, SaveData.Instance.Coins);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f), SaveData.Instance.CarData[2].FullBody);
        // Of the ten entries, only car 0, unlocked after Save, and car 4, set here, are true.
        Assert.Equal(new[] { true, false, false, false, true, false, false, false, false, false }, SaveData.Instance.CarsLock);
        Assert.Contains("Analytics: initialized", Output.ToString());
        // The splash screen moves on to PlayerSelection between 1.9 and 2.1 seconds.
        Run("wait 1.9");
        Assert.Equal("SplashScreen", Engine.SceneName);
        Run("wait 0.2");
        Assert.Equal("PlayerSelection", Engine.SceneName);
    }

    [Fact]
    public void SplashSchedulesTheDailyReminderOnceWithOneOfItsMessages()
    {
        // Starting twice must leave a single schedule: each start logs a cancel of notification 1,
        // so two starts give two cancels, and the last scheduled line ends with one of the
        // messages listed on NotificationScript.
        Start(Scenes.SplashScreen);
        Start(Scenes.SplashScreen);

        string scheduled = Output.ToString().Split('\n').Last(line => line.StartsWith("Notification 1 every "));
        Assert.Contains(Get<NotificationScript>("Notifications").Notifications, message => scheduled.TrimEnd().EndsWith(": " + message));
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Output.ToString(), "Notification 1 cancelled").Count);
    }

    [Fact]
    public void FirstRunTakesEachCarsColoursFromItsMaterialsAndLaterRunsKeepTheSavedOnes()
    {
        // Save is not called here, so this is a first run: ten CarData entries are built from each
        // car's _Body and _Caliper material colours and stored.
        Start(Scenes.PlayerSelection);

        Assert.Equal(10, SaveData.Instance.CarData.Count);
        Assert.Equal(Part("Car3", "_Body").color, SaveData.Instance.CarData[3].FullBody);
        Assert.Equal(Part("Car3", "_Caliper").color, SaveData.Instance.CarData[3].Calliper);
        Assert.Equal(10, Saved().CarData.Count);

        SaveData.Instance.CarData[3].FullBody = new Color(0, 0, 1);
        // On the second start the edited blue body is kept instead of being read from the material
        // again.
        Start(Scenes.PlayerSelection);
        Assert.Equal(new Color(0, 0, 1), SaveData.Instance.CarData[3].FullBody);
    }

    [Fact]
    public void BrowsingShowsEachCarWithItsStatsLockAndPrices()
    {
        Save().CarData[1].BestDrift = 42;
        Start(Scenes.PlayerSelection);
        // On Car0 the previous button is hidden and play is allowed.
        Assert.False(Shown("PrevBtn"));
        Assert.True(Get<Button>("PlayBtn").interactable);

        Run("click NextBtn");

        Assert.True(Shown("Car1"));
        Assert.False(Shown("Car0"));
        // Car1's bars read 0.55, 0.67 and 0.46 and its best drift of 42 comes from the save;
        // because it is locked, it offers a 1000 coin price with no gem option, and play,
        // customise and upgrade are barred.
        Assert.Equal(0.55f, Get<Image>("SpeedBar").fillAmount, 3);
        Assert.Equal(0.67f, Get<Image>("HandlingBar").fillAmount, 3);
        Assert.Equal(0.46f, Get<Image>("AccelerationBar").fillAmount, 3);
        Assert.Equal("42", TextOf("BestDrift"));
        Assert.True(Shown("Lock"));
        Assert.Equal("1000", TextOf("CoinsPrice"));
        Assert.False(Shown("GemsBuyBtn"));
        Assert.False(Get<Button>("PlayBtn").interactable);
        Assert.False(Shown("CustomizeBtn"));
        Assert.False(Shown("UpgradeBtn"));
        Assert.True(Shown("PrevBtn"));

        // Eight more clicks reach Car9, the last car: next is hidden, there is no coin price, and
        // it is sold only for 4 videos.
        Run("click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn");
        Assert.True(Shown("Car9"));
        Assert.False(Shown("NextBtn"));
        Assert.False(Shown("CoinsBuyBtn"));
        Assert.Equal("4", TextOf("VideosLeft"));
    }

    [Fact]
    public void BuyingWithCoinsOwnsTheCarOrShowsTheCoinNotice()
    {
        Save(coins: 1500);
        Start(Scenes.PlayerSelection);

        // 1500 coins buy Car1 for 1000, leaving 500; the car is stored as unlocked and becomes
        // playable.
        Run("click NextBtn", "click CoinsBuyBtn");
        Assert.Equal(500, SaveData.Instance.Coins);
        Assert.True(Saved().CarsLock[1]);
        Assert.Equal(500, Saved().Coins);
        Assert.False(Shown("Lock"));
        Assert.True(Get<Button>("PlayBtn").interactable);

        // Car2 costs more than the 500 left, so nothing changes and the coin notice shows for
        // about a second.
        Run("click NextBtn", "click CoinsBuyBtn");
        Assert.Equal(500, SaveData.Instance.Coins);
        Assert.False(SaveData.Instance.CarsLock[2]);
        Assert.True(Shown("NotEnough"));
        Assert.Equal("CoinIcon", Get<Image>("NotEnoughIcon").sprite.name);
        Run("wait 1");
        Assert.False(Shown("NotEnough"));
    }

    [Fact]
    public void BuyingWithGemsOwnsTheCarOrShowsTheGemNotice()
    {
        Save(gems: 10);
        Start(Scenes.PlayerSelection);
        // Four clicks reach Car4, which costs more than 10 gems; with 25 gems it is bought and 5
        // remain, so its price is 20.
        Run("click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn");

        Run("click GemsBuyBtn");
        Assert.Equal(10, SaveData.Instance.Gems);
        Assert.Equal("GemIcon", Get<Image>("NotEnoughIcon").sprite.name);
        Assert.True(Shown("NotEnough"));

        SaveData.Instance.Gems = 25;
        Run("click GemsBuyBtn");
        Assert.Equal(5, Saved().Gems);
        Assert.True(Saved().CarsLock[4]);
        Assert.Equal("5", TextOf("MainGems"));
    }

    [Fact]
    public void WatchedVideosUnlockTheCarAndNoReadyVideoPaysNothing()
    {
        Save();
        Start(Scenes.PlayerSelection);
        // Eight clicks reach Car8, which needs 3 videos.
        Run("click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn", "click NextBtn");
        Assert.Equal("3", TextOf("VideosLeft"));

        Run("click VideoBuyBtn");
        Assert.Equal("2", TextOf("VideosLeft"));
        // A click straight after a paid one finds no ready video: the count stays 2 and a video
        // for 3 is loaded instead, so five clicks pay three times and unlock the car, and then the
        // video button is hidden.
        Run("click VideoBuyBtn");
        Assert.Equal("2", TextOf("VideosLeft"));
        Assert.Contains("Ads: rewarded video loaded for 3", Output.ToString());

        Run("click VideoBuyBtn");
        Assert.Equal("1", TextOf("VideosLeft"));
        Assert.False(SaveData.Instance.CarsLock[8]);
        Run("click VideoBuyBtn", "click VideoBuyBtn");
        Assert.True(Saved().CarsLock[8]);
        Assert.False(Shown("VideoBuyBtn"));
    }

    [Fact]
    public void AVideoForAGemPaysOneGemAndLoadsTheNext()
    {
        Save();
        Start(Scenes.PlayerSelection);

        // The customise screen is opened and left first; the gem video then pays one gem, every
        // gem readout shows 1, including the customise one, a new rewarded video is ready, and the
        // gem screen closes after about a second.
        Run("click CustomizeBtn", "click CustomizeBackBtn", "click GemStoreBtn", "click StoreBtn", "click GemVideoBtn");

        Assert.Equal(1, Saved().Gems);
        Assert.True(Shown("GemScreen"));
        Assert.Equal("1", TextOf("MainGems"));
        Assert.Equal("1", TextOf("CustomGems"));
        Assert.Equal("1", TextOf("StoreGems"));
        Assert.Equal("1", TextOf("StoreGemGems"));
        Assert.True(ConsoliAds.Instance.IsRewardedVideoAvailable(3));
        Run("wait 1");
        Assert.False(Shown("GemScreen"));
    }

    [Fact]
    public void PremiumAndGemPacksGrantNothingUnpaidAndTheirRewardsWhenPaid()
    {
        Save();
        Start(Scenes.PlayerSelection);
        // Without payment, neither premium nor the 10 gem pack grants anything, and the refusal is
        // logged.
        Run("click PremiumBtn", "click PremiumBuyBtn", "click GemStoreBtn", "click GemPack10Btn");
        Assert.False(SaveData.Instance.Premium);
        Assert.Equal(0, SaveData.Instance.Gems);
        Assert.Contains("Billing: premium unpaid", Output.ToString());

        // Once billing reports paid, premium sets both Premium and RemoveAds and hides its screen
        // and its button.
        Billing.SetPaidForTests(true);
        Run("click PremiumBuyBtn", "wait 0");
        Assert.True(Saved().Premium);
        Assert.True(Saved().RemoveAds);
        Assert.False(Shown("PremiumScreen"));
        Assert.False(Shown("PremiumBtn"));

        // The 50 gem pack adds 50 gems and updates the store readout.
        Run("click GemStoreBtn", "click GemPack50Btn");
        Assert.Equal(50, Saved().Gems);
        Assert.Equal("50", TextOf("StoreGemGems"));
    }

    [Fact]
    public void InterstitialsShowOnEnteringAndBeforeLoadingUnlessAdsAreRemoved()
    {
        Save();
        Start(Scenes.PlayerSelection);
        // Opening the mode panel logs interstitial 1 and choosing a mode logs interstitial 2.
        Run("click PlayBtn", "wait 0.5", "click FreeModeBtn");
        Assert.Contains("interstitial shown for 1", Output.ToString());
        Assert.Contains("interstitial shown for 2", Output.ToString());

        // Output is cleared so the check after the second run sees only that run; with RemoveAds
        // set, no interstitial is logged.
        Output.GetStringBuilder().Clear();
        SaveData.Instance.RemoveAds = true;
        Start(Scenes.PlayerSelection);
        Run("click PlayBtn", "wait 0.5", "click FreeModeBtn");
        Assert.DoesNotContain("interstitial", Output.ToString());
    }

    [Fact]
    public void TheModeScreenSlidesAndPlayingLoadsTheDrivingSceneInThatMode()
    {
        Save();
        SaveData.Instance.CarsLock[1] = true;
        Start(Scenes.PlayerSelection);
        // The mode panel slides up to y 0 within 0.5 seconds and back down to minus the screen
        // height.
        Run("click PlayBtn", "wait 0.5");
        Assert.Equal(0f, Find("ModePanel").transform.localPosition.y);
        Run("click ModeBackBtn", "wait 0.5");
        Assert.Equal(-Kit.ScreenSize.y, Find("ModePanel").transform.localPosition.y);

        // Car1 was unlocked above, so it can be played in traffic mode: the loading bar stays at 0
        // for 2.9 seconds, then must rise on at least five of up to 60 frames and reach 1 before
        // the scene changes.
        Run("click NextBtn", "click PlayBtn", "wait 0.5", "click TrafficModeBtn");
        Assert.True(Shown("LoadingScreen"));
        Run("wait 2.9");
        Assert.Equal(0f, Get<Slider>("FillBar").value);
        float bar = 0;
        int rises = 0;
        // The loop stops early once the scene has changed.
        for (int frame = 0; frame < 60 && Engine.SceneName == "PlayerSelection"; frame++)
        {
            rises += Get<Slider>("FillBar").value > bar ? 1 : 0;
            bar = Get<Slider>("FillBar").value;
            Run("wait 0");
        }
        Assert.Contains("Analytics: Complete Car Selection", Output.ToString());
        Assert.Equal(1f, bar);
        Assert.True(rises >= 5);
        // One more frame brings up GamePlay with TrafficMode set, CurrentPlayer 1 and traffic
        // shown.
        Run("wait 0");

        Assert.Equal("GamePlay", Engine.SceneName);
        Assert.True(GameManager.Instance.TrafficMode);
        Assert.Equal(1, GameManager.Instance.CurrentPlayer);
        Assert.True(Shown("PlayerCar1"));
        Assert.True(Shown("TrafficCarsContainer"));
    }

    [Fact]
    public void ALockedCarCannotBePlayedThroughTheModePanel()
    {
        Save();
        Start(Scenes.PlayerSelection);

        // Car1 is locked and PlayBtn is not pressed, so the panel never slides in; the click on
        // FreeModeBtn is refused as off the screen and no scene loads.
        Run("click NextBtn", "click FreeModeBtn", "wait 5");

        Assert.Contains("FreeModeBtn is off the screen", Output.ToString());
        Assert.Equal("PlayerSelection", Engine.SceneName);
    }

    [Fact]
    public void BackLoadsTheSplashScreenAndEscapeQuits()
    {
        Save();
        Start(Scenes.PlayerSelection);
        // Escape asks the host to quit; BackBtn, tried on a fresh start, returns to the splash
        // screen.
        Run("key Escape");
        Assert.True(Host.Quitting);

        Start(Scenes.PlayerSelection);
        Run("click BackBtn");
        Assert.Equal("SplashScreen", Engine.SceneName);
    }

    [Fact]
    public void BuyingAnUpgradeRaisesItsLevelAndDoublesItsPrice()
    {
        Save(coins: 2000);
        Start(Scenes.PlayerSelection);
        // Prices start at 500 for the engine and 600 for nitro; buying an engine level takes 500
        // of 2000 coins, raises the level to 1 and doubles the next price to 1000.
        Run("click UpgradeBtn", "wait 0.5");
        Assert.Equal("500", TextOf("EnginePrice"));
        Assert.Equal("600", TextOf("NitroPrice"));

        Run("click EngineBtn");

        Assert.Equal(1500, Saved().Coins);
        Assert.Equal(1, Saved().CarData[0].EngineIndex);
        Assert.Equal("1", TextOf("EngineLevel"));
        Assert.Equal("1000", TextOf("EnginePrice"));
        Assert.Equal("1500", TextOf("UpgradeCoins"));
        // With the upgrade panel closed, the engine button buys nothing, and the doubled price
        // survives a restart of the scene.
        Run("click UpgradeBackBtn", "wait 0.5", "click EngineBtn");
        Assert.Equal(1500, Saved().Coins);
        Assert.Equal("1500", TextOf("MainCoins"));

        Start(Scenes.PlayerSelection);
        Run("click UpgradeBtn");
        Assert.Equal("1000", TextOf("EnginePrice"));
    }

    [Fact]
    public void AnUpgradeAtLevelTenTakesNoClickAndTooFewCoinsShowTheNotice()
    {
        Save(coins: 5000).CarData[0].TurboIndex = 10;
        Start(Scenes.PlayerSelection);
        // Turbo at level 10 takes no click: coins and level stay the same and no notice appears.
        Run("click UpgradeBtn", "wait 0.5", "click TurboBtn");
        Assert.Equal(5000, SaveData.Instance.Coins);
        Assert.Equal(10, SaveData.Instance.CarData[0].TurboIndex);
        Assert.False(Shown("NotEnough"));

        // With 100 coins, nitro priced at 600 stays at level 0 and the coin notice shows for about
        // a second.
        SaveData.Instance.Coins = 100;
        Run("click NitroBtn");
        Assert.Equal(0, SaveData.Instance.CarData[0].NitroIndex);
        Assert.True(Shown("NotEnough"));
        Assert.Equal("CoinIcon", Get<Image>("NotEnoughIcon").sprite.name);
        Run("wait 1");
        Assert.False(Shown("NotEnough"));
    }
}
