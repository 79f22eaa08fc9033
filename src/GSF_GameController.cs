using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the level being played: activates its checkpoints, counts down a time trial, and ends the
/// level as won or lost.
/// </summary>
public class GSF_GameController : MonoBehaviour
{
    // One per level, each holding its CheckPointScript; level 1 is Levels[0].
    public GameObject[] Levels;
    public float[] LevelTimes;
    public float LevelTime;
    public Text TimerText;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailedPanel;
    public GameObject Traffic;
    bool timerOn;

    void Start()
    {
        Traffic.SetActive(GameManager.Instance.TrafficMode);
    }

    void Update()
    {
        if (timerOn)
        {
            LevelTime -= Time.deltaTime;
            TimerText.text = Mathf.RoundToInt(Mathf.Max(LevelTime, 0)).ToString();
            if (LevelTime <= 0)
            {
                GameManager.Instance.GameLoose(0);
            }
        }
    }

    public void ActivateLevel()
    {
        Levels[GameManager.Instance.CurrentLevel - 1].SetActive(true);
        LevelTime = LevelTimes[GameManager.Instance.CurrentLevel - 1];
        timerOn = GameManager.Instance.TimeTrial;
        TimerText.gameObject.SetActive(timerOn);
    }

    public void LevelComplete()
    {
        EndLevel(LevelCompletePanel);
    }

    public void LevelFailed()
    {
        EndLevel(LevelFailedPanel);
    }

    void EndLevel(GameObject panel)
    {
        timerOn = false;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Leaves the level for free roam, with time running again.
    /// </summary>
    public void LeaveLevel()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(Scenes.GamePlay.ToString());
    }
}
