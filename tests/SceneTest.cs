using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a freshly loaded scene as the host builds it, with a temporary data
/// folder, a new save and the game state it relies on set here.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "garage-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Console.SetOut(Output);
        Application.persistentDataPath = DataPath;
        Time.timeScale = 1;
        AudioListener.pause = false;
        Billing.SetPaidForTests(false);
        SaveData.Instance = new SaveData();
        GameManager game = GameManager.Instance;
        game.Initialized = true;
        game.CurrentLevel = 0;
        game.CurrentPlayer = 0;
        game.LevelReward = 0;
        game.LevelDrift = 0;
        game.TotalDistance = game.TotalDrift = game.TotalJump = 0;
        game.DriftLevel = game.StuntLevel = game.TimeTrial = game.TrafficMode = false;
        game.speedtrap = null;
    }

    /// <summary>
    /// Fails the test when a script threw, as the engine logs it and goes on.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Output.ToString());
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }

    /// <summary>
    /// A save with ten cars' data, as the garage leaves it.
    /// </summary>
    protected static SaveData Save(int coins = 0, int gems = 0)
    {
        SaveData.Instance = new SaveData { Coins = coins, Gems = gems };
        for (int i = 0; i < 10; i++)
        {
            SaveData.Instance.CarData.Add(new CarsData());
        }
        return SaveData.Instance;
    }

    protected static SaveData Saved()
    {
        SaveData current = SaveData.Instance;
        GSF_SaveLoad.LoadProgress();
        SaveData saved = SaveData.Instance;
        SaveData.Instance = current;
        return saved;
    }

    protected static void Start(Scenes scene)
    {
        Time.timeScale = 1;
        Host.Start(null, scene);
        Host.Execute("wait 0");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static T Get<T>(string name) where T : class
    {
        return Find(name).GetComponent<T>();
    }

    protected static string TextOf(string name)
    {
        return Get<Text>(name).text;
    }

    protected static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    /// <summary>
    /// The colour of the first material whose name holds part, on the object's renderers.
    /// </summary>
    protected static Material Part(string carName, string part)
    {
        return Find(carName).GetComponentsInChildren<MeshRenderer>().SelectMany(r => r.materials).First(m => m.name.Contains(part));
    }
}
