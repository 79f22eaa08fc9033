using System.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests : SceneTest
{
    [Fact]
    public void ProgressSavedIsLoadedBack()
    {
        Save(coins: 1234).CarData[2].FullBody = new Color(0.1f, 0.2f, 0.3f);
        SaveData.Instance.CarsLock[4] = true;
        GSF_SaveLoad.SaveProgress();

        SaveData.Instance = new SaveData();
        GSF_SaveLoad.LoadProgress();

        Assert.Equal(1234, SaveData.Instance.Coins);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f), SaveData.Instance.CarData[2].FullBody);
        Assert.Equal(new[] { true, false, false, false, true, false, false, false, false, false }, SaveData.Instance.CarsLock);
    }

    [Fact]
    public void WithoutASaveFileTheNewSaveStays()
    {
        SaveData fresh = new SaveData();
        SaveData.Instance = fresh;

        GSF_SaveLoad.LoadProgress();

        Assert.False(File.Exists(Path.Combine(DataPath, "SaveData.json")));
        Assert.Same(fresh, SaveData.Instance);
    }
}
