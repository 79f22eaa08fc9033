// Stand-in for the ad service: a rewarded video loads at once for its slot and, when shown, is
// watched to the end, after which the slot is empty until loaded again. Each call prints a line.
using System;
using System.Collections.Generic;

public class ConsoliAds
{
    static ConsoliAds instance;
    readonly HashSet<int> loaded = new HashSet<int>();

    public static event Action onRewardedVideoAdCompletedEvent;

    public static ConsoliAds Instance
    {
        get { return instance ?? (instance = new ConsoliAds()); }
    }

    public void LoadRewarded(int sceneIndex)
    {
        Console.WriteLine("Ads: rewarded video loaded for " + sceneIndex);
        loaded.Add(sceneIndex);
    }

    public bool IsRewardedVideoAvailable(int sceneIndex)
    {
        bool ready = loaded.Contains(sceneIndex);
        Console.WriteLine("Ads: rewarded video for " + sceneIndex + (ready ? " is ready" : " is not ready"));
        return ready;
    }

    public void ShowRewardedVideo(int sceneIndex)
    {
        if (!loaded.Remove(sceneIndex))
        {
            Console.WriteLine("Ads: no rewarded video for " + sceneIndex);
            return;
        }
        Console.WriteLine("Ads: rewarded video watched for " + sceneIndex);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("Ads: interstitial shown for " + sceneIndex);
    }
}
