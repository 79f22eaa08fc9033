public static class GSF_AdsManager
{
    /// <summary>
    /// Shows the interstitial for id unless ads have been removed.
    /// </summary>
    public static void ShowInterstitial(int id, string sceneName)
    {
        if (!SaveData.Instance.RemoveAds)
        {
            ConsoliAds.Instance.ShowInterstitial(id);
        }
    }
}
