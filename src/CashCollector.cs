/*
 * Animates a coin counter when the reward screen is enabled and, in LocalUpdate mode, banks the
 * level reward into saved coins. OnEnable and DoubleReward each set a target, start the counting
 * coroutine, then save. The coroutine then steps the Cash text up to that target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CashCollector : MonoBehaviour {

    /// <summary>
    ///  Amount wich will be collected at the end 
    /// </summary>
    public int EndAmount;

    /// <summary>
    ///  UI.Text for showing a collected cash value
    /// </summary>
    public Text Cash;

    public bool LocalUpdate;
    public Text coins, gems;
    /// <summary>
    /// cache is the value currently displayed; cacheEndAmount is where the count stops.
    /// </summary>
    private int cache, cacheEndAmount;
    
    [SerializeField]    
    private float Delay = 0.01f;
    [SerializeField]   
    private int Step = 5;


    private void OnEnable()
    {
        EndAmount = GameManager.Instance.LevelReward;
        if (LocalUpdate)
        {
            Cash.text =SaveData.Instance.Coins.ToString();
            cacheEndAmount = SaveData.Instance.Coins + EndAmount;
        }
        else
        {
            // Without LocalUpdate the count runs from 0 to the reward and saved coins are left
            // unchanged.
            cacheEndAmount = EndAmount;
        }
       
        // Must come before the save below: CollectCash reads the not-yet-updated coin total as the
        // count's start, otherwise the count would begin at the target.
        CollectCash();
        if (LocalUpdate)
        {
            SaveData.Instance.Coins = cacheEndAmount;
            GSF_SaveLoad.SaveProgress();
        }
        coins.text = SaveData.Instance.Coins.ToString();
        gems.text = SaveData.Instance.Gems.ToString();
    }
    /// <summary>
    /// Public function for collecting values
    /// </summary>
    public void CollectCash()
    {
        if (LocalUpdate)
        {
            cache = SaveData.Instance.Coins;
        }
        
        else
        {
            cache = 0;
        }
        
        StartCoroutine(Collect());
    }

    /// <summary>
    /// Coroutine wich changes Cash.text field values
    /// </summary>
    IEnumerator Collect(){       
            while (cache < cacheEndAmount){
                // Mathf.Min clamps the last step so the text ends exactly on the target: counting
                // from 100 to 112 with Step 5 shows 105, 110, 112.
                cache = Mathf.Min(cache + Step, cacheEndAmount);
                Cash.text =cache.ToString();
                // A realtime wait keeps the count running while Time.timeScale is 0.
                yield return new WaitForSecondsRealtime(Delay);
            }
        
    }
    public void DoubleReward()
    {
        EndAmount = GameManager.Instance.LevelReward;
        if (LocalUpdate)
        {
            Cash.text = SaveData.Instance.Coins.ToString();
            // Adds half the reward: a LevelReward of 200 raises coins by 100. The coins and gems
            // texts are not refreshed here.
            cacheEndAmount = SaveData.Instance.Coins + EndAmount/2;
        }
        else
        {
            cacheEndAmount = EndAmount;
        }
        CollectCash();
        if (LocalUpdate)
        {
            SaveData.Instance.Coins = cacheEndAmount;
            GSF_SaveLoad.SaveProgress();
        }
       
    }
}
