/*
 * Splash scene: loads save data if no scene has done so yet, initializes GameAnalytics, then loads
 * NextScene by its enum name after WaitTime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using GameAnalyticsSDK;

public class GSF_SplashScreen : MonoBehaviour
{
    [Header("Scene Selection")]
    public Scenes NextScene;

    [Header("Scene Settings")]
    public float WaitTime;
    void Start()
    {
        Time.timeScale = 1f;
        AudioListener.pause = false;

        if (!GameManager.Instance.Initialized)
        {
            InitializeGame();
        }
        GameAnalytics.Initialize();
        StartCoroutine(StartGame());
    }

    void InitializeGame()
    {
        SaveData.Instance = new SaveData();

        GSF_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, which Start has reset to normal speed.
    /// </summary>
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(WaitTime);
        SceneManager.LoadScene(NextScene.ToString());        
    }
}
