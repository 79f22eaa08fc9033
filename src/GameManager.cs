using UnityEngine;

/// <summary>
/// Holds the state that lives across scenes: the chosen car and mode, the level being played and
/// the running totals.
/// </summary>
public class GameManager
{
    static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public bool Initialized;
    public int CurrentLevel;
    public int CurrentPlayer;
    public int LevelReward;
    public float LevelDrift;
    public float TotalDistance;
    public float TotalDrift;
    public float TotalJump;
    public bool DriftLevel;
    public bool StuntLevel;
    public bool TimeTrial;
    public bool TrafficMode;
    public GameObject speedtrap;

    public void TaskComplete()
    {
        Object.FindObjectOfType<GSF_GameController>().LevelComplete();
    }

    public void GameLoose(int reason)
    {
        Object.FindObjectOfType<GSF_GameController>().LevelFailed();
    }
}
