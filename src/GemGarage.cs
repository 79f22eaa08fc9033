/*
 * Grants rewards for rewarded videos from ConsoliAds placement 3. Each button sets which reward is
 * pending, Gem or RWBtnBool, before showing the video. The completion handler, subscribed only
 * while this is enabled, reads those flags: it either adds and saves a gem, or lowers the current
 * car's RWCount and marks the car in CarsLock when the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GemGarage : MonoBehaviour 
{
    public GameObject GemScreen;
    public GSF_PlayerSelection PS;
    public bool Gem;
    public bool RWBtnBool;

    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleted;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleted;
    }

    private void RewardedVideoCompleted()
    {
        if (Gem)
        {
            SaveData.Instance.Gems++;
            GSF_SaveLoad.SaveProgress();
            GemScreen.SetActive(true);
            PS.UpdateCurrencyMain();
            PS.UpdateCurrencyCustom();
            PS.UpdateStoreCurrency();
            PS.UpdateStoreGemsCurrency();
            ConsoliAds.Instance.LoadRewarded(3);
            StartCoroutine(GemEnd());
        }
        else if (RWBtnBool)
        {
            PS.Players[PS.current].RWCount--;
            // E.g. RWCount 1 becomes 0, so CarsLock for this car is set true and saved.
            if (PS.Players[PS.current].RWCount == 0)
            {
                SaveData.Instance.CarsLock[PS.current] = true;
                GSF_SaveLoad.SaveProgress();
            }
            PS.GetPlayerInfo();
        }
    }

    IEnumerator GemEnd()
    {
        yield return new WaitForSeconds(1f);
        GemScreen.SetActive(false);
    }

	public void RWBtnGems()	
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(3))
        {
            Gem = true;
            RWBtnBool = false;
            ConsoliAds.Instance.ShowRewardedVideo(3);
        }
        else
        {
            // With no video ready, both flags are cleared so a later completion grants nothing,
            // and a new load is requested.
            Gem = false;
            RWBtnBool = false;
            ConsoliAds.Instance.LoadRewarded(3);
        }
	}
    public void RWBtnCar()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(3))
        {
            Gem = false;
            RWBtnBool = true;
            ConsoliAds.Instance.ShowRewardedVideo(3);
        }
        else
        {
            Gem = false;
            RWBtnBool = false;
            ConsoliAds.Instance.LoadRewarded(3);
        }
    }
}
