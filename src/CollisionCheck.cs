using UnityEngine;
using UnityEngine.UI;
public class CollisionCheck : MonoBehaviour
{
    
    public GamePlayWork GP;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // Only one checkpoint is active at a time, so they are passed in order. current is the
            // count passed so far.
            GetComponentInParent<CheckPointScript>().current += 1;
            GP.CheckPoints.transform.GetChild(0).GetComponent<Text>().text = GetComponentInParent<CheckPointScript>().current.ToString();
            if (GetComponentInParent<CheckPointScript>().current != GetComponentInParent<CheckPointScript>().checkpoints.Length)
            {
                // Hides the checkpoint just passed and shows the next one.
                GetComponentInParent<CheckPointScript>().checkpoints[GetComponentInParent<CheckPointScript>().current - 1].gameObject.SetActive(false);
                GetComponentInParent<CheckPointScript>().checkpoints[GetComponentInParent<CheckPointScript>().current].gameObject.SetActive(true);
            }
            else if (GetComponentInParent<CheckPointScript>().current == GetComponentInParent<CheckPointScript>().checkpoints.Length)
            {
                // On a drift level, the last checkpoint counts as a win only if the level's drift
                // total was reached, counting a drift still under way. Otherwise the level is lost.
                if(GameManager.Instance.DriftLevel && GP.player.GetComponent<CarScript>().TotalDrift + GP.player.GetComponent<CarScript>().DriftMeters < GameManager.Instance.LevelDrift)
                {
                    GetComponentInParent<CheckPointScript>().checkpoints[GetComponentInParent<CheckPointScript>().current - 1].gameObject.SetActive(false);
                    GameManager.Instance.GameLoose(0);
                }
                else
                {
                    GetComponentInParent<CheckPointScript>().checkpoints[GetComponentInParent<CheckPointScript>().current - 1].gameObject.SetActive(false);
                    GameManager.Instance.TaskComplete();
                    // The level reward is added and saved right away, apart from the animated cash
                    // display.
                    SaveData.Instance.Coins += GameManager.Instance.LevelReward;
                    GSF_SaveLoad.SaveProgress();

                }
                
            }

        }
    }
}
