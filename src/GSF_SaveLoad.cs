using System.IO;
using UnityEngine;

/// <summary>
/// Keeps SaveData.Instance as JSON in a file under Application.persistentDataPath.
/// </summary>
public static class GSF_SaveLoad
{
    static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); }
    }

    public static void SaveProgress()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonUtility.ToJson(SaveData.Instance));
    }

    /// <summary>
    /// Reads the file into SaveData.Instance when there is one; otherwise the new save stays.
    /// </summary>
    public static void LoadProgress()
    {
        if (File.Exists(SavePath))
        {
            SaveData.Instance = JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath));
        }
    }
}
