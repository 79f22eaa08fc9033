/*
 * Runs one whole session through Host from an uninitialised start: the splash screen, the garage
 * after three seconds, browsing to Car1 and back, then playing in free mode into the driving
 * scene. The show and look commands print the scene, cars, prices and the car's pose and material
 * to Output, which the asserts read.
 */
using Xunit;

public class HostTests : SceneTest
{
    [Fact]
    public void ASessionFromTheSplashScreenReachesTheGarageAndTheDrivingScene()
    {
        GameManager.Instance.Initialized = false;
        Host.Start(DataPath);
        Run("wait 3", "show", "click NextBtn", "show");
        string garage = Output.ToString();
        Assert.Contains("scene PlayerSelection, coins 0, gems 0", garage);
        Assert.Contains("  car Car0", garage);
        Assert.Contains("  car Car1", garage);
        Assert.Contains("  CoinsPrice: 1000", garage);

        Run("click PrevBtn", "click PlayBtn", "wait 1", "click FreeModeBtn", "wait 4", "show", "look PlayerCar0");
        // Only the text written after the garage dump is searched for the driving scene.
        string driving = Output.ToString().Substring(garage.Length);
        Assert.Contains("scene GamePlay", driving);
        Assert.False(GameManager.Instance.TrafficMode);
        Assert.Contains("  car PlayerCar0", driving);
        Assert.Contains("PlayerCar0 at (0.00, 0.00, 0.00) facing (0.00, 0.00, 0.00)", driving);
        Assert.Contains("material PlayerCar0_Body (Instance) RGBA(0.800, 0.100, 0.100, 1.000), texture PlayerCar0_Main, metallic 0", driving);
    }
}
