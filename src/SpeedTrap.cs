using UnityEngine;

/// <summary>
/// A speed camera: driving through it stops the game and opens the reward screen, which
/// GamePlayWork.GiveReward closes again.
/// </summary>
public class SpeedTrap : MonoBehaviour
{
    public GamePlayWork GP;

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManager.Instance.speedtrap = gameObject;
            GetComponent<MeshRenderer>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(true);
            GP.screen.SetActive(true);
            GP.HUD.SetActive(false);
            GP.DriftText.gameObject.SetActive(false);
            Time.timeScale = 0;
            AudioListener.pause = true;
        }
    }
}
