/*
 * Drives the car selection screen: it shows one car from Players at a time, shows whether the
 * saved data marks it owned, lets the player buy it with coins or gems, and paints it from its
 * saved customization. Start loads or reuses SaveData, builds default per-car records if needed,
 * then calls GetPlayerInfo. Every navigation and purchase calls GetPlayerInfo again to refresh
 * buttons and stat bars and to repaint the car through ReadData. The play buttons store the chosen
 * car and mode in GameManager and start an asynchronous scene load, and Update shows its progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GSF_PlayerSelection : MonoBehaviour
{
    /// <summary>
    /// Coin and gem totals on the main panel; UpdateCurrencyMain also fills the best drift and jump
    /// texts for the car on display.
    /// </summary>
    public Text MainCoinsTxt;
    public Text MainGemsTxt;

    /// <summary>
    /// The same totals for the customization panel, refreshed by UpdateCurrencyCustom.
    /// </summary>
    public Text CustomCoinsTxt;
    public Text CustomGemsTxt;

    /// <summary>
    /// Totals shown in the store panels; UpdateStoreCurrency fills these two and
    /// UpdateStoreGemsCurrency fills the pair below.
    /// </summary>
    public Text StoreCoins;
    public Text StoreGems;

    public Text StoreGemCoins;
    public Text StoreGemGems;

    /// <summary>
    /// GetPlayerInfo toggles these. A buy button shows only for a locked car whose PlayerAttributes
    /// flag allows that way of buying, and its price or count goes into the Text on its first
    /// child. Customize and upgrade show only for an owned car.
    /// </summary>
    public GameObject CoinsBuyBtn;
    public GameObject GemsBuyBtn;
    public GameObject RWBuyBtn;
    public GameObject CustomizeBtn;
    public GameObject UpgradeBtn;

    public GameObject Lock;
    /// <summary>
    /// Popup shown for one second when a purchase fails; its first child's Image takes the coins or
    /// gems sprite below.
    /// </summary>
    public GameObject NotEnough;

    public Sprite coins;
    public Sprite gems;

    /// <summary>
    /// The first child of ModeScreen slides between the local positions of BgTo and BgFrom.
    /// </summary>
    public GameObject ModeScreen;
    public GameObject BgTo;
    public GameObject BgFrom;

    public Text BestDrift;
    public Text BestJump;

    /// <summary>
    /// Start shows this only while SaveData.Premium is false.
    /// </summary>
    public GameObject PremiumBtn;
    public GameObject PremiumScreen;

    [Header("Scene Selection")]
    public Scenes PreviousScene;
    public Scenes NextScene;

    [Header("UI Elements")]
    public Selection_Elements Selection_UI;

    [Header("Player Attributes")]
    public PlayerAttributes[] Players;

    /// <summary>
    /// Interstitial placement passed to ShowAds in Start. When LoadingSequence is set, LevelStart
    /// shows a second ad at LoadingSequenceID and waits three seconds before the next scene loads.
    /// </summary>
    [Header("Ad Sequence ID")]
    public int SequenceID;
    public bool LoadingSequence;
    public int LoadingSequenceID;
    /// <summary>
    /// Stays null until a play button starts LevelStart; once it is set, Update reads it every
    /// frame to drive the fill bar.
    /// </summary>
    AsyncOperation async;

    /// <summary>
    /// Index into both Players and SaveData.CarData for the car on display. Previous and Next step
    /// it, and GetPlayerInfo keeps it in range by hiding the button at either end.
    /// </summary>
    public int current;

    /// <summary>
    /// Resets the time scale and audio pause that other scenes may have left changed. Order matters
    /// here: save data must be loaded and CarData built by PopulateData before GetPlayerInfo and
    /// UpdateCurrencyMain index CarData[current]. PriceCal also reads the upgrade levels stored
    /// there.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1f;
        AudioListener.pause = false;

        Selection_UI.FillBar.value = 0;
        Selection_UI.LoadingScreen.SetActive(false);

        // Only the first scene to run loads save data; the Initialized flag makes later scenes
        // reuse SaveData.Instance.
        if (!GameManager.Instance.Initialized)
        {
            InitializeGame();            
        }

        PopulateData();
        GetPlayerInfo();
        UpdateCurrencyMain();
        UpdateCurrencyCustom();
        PriceCal();

        // Preloads a rewarded ad, then asks GSF_AdsManager for the interstitial at SequenceID.
        ConsoliAds.Instance.LoadRewarded(3);
        ShowAds(SequenceID, "Player Selection");

        // Premium button visibility follows the saved flag each time the scene starts.
        if (!SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(true);
        }
        else if (SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(false);
        }

        GA_TestLogEvents.Instance.GameAnalyticeEventStart("Car Selection");
    }

    /// <summary>
    /// Replaces SaveData.Instance with a new object, which LoadProgress then fills from storage. It
    /// then sets GameManager's Initialized flag, which Start checks so that this runs only once.
    /// </summary>
    void InitializeGame()
    {
        SaveData.Instance = new SaveData();

        GSF_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }

    /// <summary>
    /// Passes the placement id and a scene label straight to GSF_AdsManager.
    /// </summary>
    void ShowAds(int id, string SceneName)
    {
        GSF_AdsManager.ShowInterstitial(id, SceneName);
    }

    void Update()
    {

        // LoadSceneAsync reports progress only up to 0.9 while loading and reaches 1 on
        // activation, so the bar is snapped to full at 0.9.
        if (async != null)
        {
            Selection_UI.FillBar.value = async.progress;

            if (async.progress >= 0.9f)
            {
                Selection_UI.FillBar.value = 1;
            }
        }

        // On Android the back key arrives as Escape and quits the application from this screen.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Rebuilds the screen for Players[current]. Only that car's object stays active, and each stat
    /// bar takes the stat out of 100, so Speed 75 gives a fill of 0.75. A true entry in
    /// SaveData.CarsLock means the car is owned. A false entry marks it Locked, disables Play and
    /// offers whichever buy buttons its flags allow. The method ends by refreshing the currency
    /// texts and repainting the car through ReadData.
    /// </summary>
    public void GetPlayerInfo()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (i == current)
            {
                Players[i].PlayerObject.SetActive(true);
            }
            else if (i != current)
            {
                Players[i].PlayerObject.SetActive(false);
            }
        }

        Selection_UI.Speed_Bar.fillAmount = Players[current].Speed / 100f;
        Selection_UI.Handling_Bar.fillAmount = Players[current].Handling / 100f;
        Selection_UI.Acceleration_Bar.fillAmount = Players[current].Acceleration / 100f;

        if (!SaveData.Instance.CarsLock[current])
        {
            Players[current].Locked = true;
            Selection_UI.PlayBtn.interactable = false;
            CustomizeBtn.SetActive(false);
            UpgradeBtn.SetActive(false);
            Lock.SetActive(true);

            // Each buy option is shown and priced when its flag is set and hidden otherwise, so a
            // button left over from the previous car is cleared.
            if (Players[current].CoinsBuy)
            {
                CoinsBuyBtn.SetActive(true);
                CoinsBuyBtn.transform.GetChild(0).GetComponent<Text>().text = Players[current].PriceCoins.ToString();
            }
            if (Players[current].GemsBuy)
            {
                GemsBuyBtn.SetActive(true);
                GemsBuyBtn.transform.GetChild(0).GetComponent<Text>().text = Players[current].PriceGems.ToString();
            }
            if (Players[current].RWBuy)
            {
                RWBuyBtn.SetActive(true);
                RWBuyBtn.transform.GetChild(0).GetComponent<Text>().text = Players[current].RWCount.ToString();
            }

            if (!Players[current].CoinsBuy)
            {
                CoinsBuyBtn.SetActive(false);
            }
            if (!Players[current].GemsBuy)
            {
                GemsBuyBtn.SetActive(false);
            }
            if (!Players[current].RWBuy)
            {
                RWBuyBtn.SetActive(false);
            }

        }
        else if (SaveData.Instance.CarsLock[current])
        {
            Players[current].Locked = false;
            Selection_UI.PlayBtn.interactable = true;
            CustomizeBtn.SetActive(true);
            UpgradeBtn.SetActive(true);
            CoinsBuyBtn.SetActive(false);
            GemsBuyBtn.SetActive(false);
            RWBuyBtn.SetActive(false);
            Lock.SetActive(false);
        }


        // Hides Previous on the first car and Next on the last so that current stays within
        // Players.
        if (current == 0)
        {
            Selection_UI.PrevBtn.SetActive(false);
            Selection_UI.NextBtn.SetActive(true);
        }
        else if (current == Players.Length - 1)
        {
            Selection_UI.PrevBtn.SetActive(true);
            Selection_UI.NextBtn.SetActive(false);
        }
        else
        {
            Selection_UI.PrevBtn.SetActive(true);
            Selection_UI.NextBtn.SetActive(true);
        }

        UpdateCurrencyMain();
        ReadData(current);
    }

    public void Previous()
    {
        current--;
        GetPlayerInfo();
    }

    public void Next()
    {
        current++;
        GetPlayerInfo();
    }

    /// <summary>
    /// Records the chosen car and free mode in GameManager for the next scene, then shows the
    /// loading screen while LevelStart runs.
    /// </summary>
    public void PlayLevelFreeMode()
    {
        GameManager.Instance.CurrentPlayer = current;
        GameManager.Instance.TrafficMode = false;

        Selection_UI.LoadingScreen.SetActive(true);
        StartCoroutine(LevelStart());
    }

    /// <summary>
    /// Same as the free mode path but with traffic enabled.
    /// </summary>
    public void PlayLevelTrafficMode()
    {
        GameManager.Instance.CurrentPlayer = current;
        GameManager.Instance.TrafficMode = true;

        Selection_UI.LoadingScreen.SetActive(true);
        StartCoroutine(LevelStart());
    }

    /// <summary>
    /// The analytics session for this screen is closed just before the load. Assigning async is
    /// what lets Update show load progress.
    /// </summary>
    IEnumerator LevelStart()
    {
        if (LoadingSequence)
        {
            ShowAds(LoadingSequenceID, "Loading Screen");
            yield return new WaitForSeconds(3f);
        }

        GA_TestLogEvents.Instance.GameAnalyticeEventEnd("Car Selection");

        async = SceneManager.LoadSceneAsync(NextScene.ToString());
        yield return async;
    }

    /// <summary>
    /// Loads PreviousScene synchronously by its enum name, with no ad or loading screen.
    /// </summary>
    public void BackBtn()
    {
        SceneManager.LoadScene(PreviousScene.ToString());
    }


    /// <summary>
    /// Builds default customization records when the saved CarData does not hold exactly ten
    /// entries. For each car it reads the current colors of materials whose names contain _Body,
    /// _Hood, _Roof, _Glass, _Wheels or _Caliper, stores them as that car's starting colors, then
    /// saves. When the count is already ten, the saved data is left untouched.
    /// </summary>
    public void PopulateData()
    {
        if (SaveData.Instance.CarData.Count != 10)
        {
            SaveData.Instance.CarData = new List<CarsData>();

            GSF_SaveLoad.SaveProgress();

            for (int i = 0; i < Players.Length; i++)
            {
                CarsData carsData = new CarsData();

                List<MeshRenderer> meshList = new List<MeshRenderer>();
                // This list overload of GetComponentsInChildren skips inactive objects, so only
                // renderers that are active under the car are read.
                Players[i].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                for (int y = 0; y < meshList.Count; y++)
                {
                    for (int z = 0; z < meshList[y].materials.Length; z++)
                    {
                        // Each match overwrites the field, so when several materials carry _Body,
                        // the last one found sets FullBody.
                        if (meshList[y].materials[z].name.Contains("_Body"))
                        {
                            carsData.FullBody = meshList[y].materials[z].color;
                        }
                        if (meshList[y].materials[z].name.Contains("_Hood"))
                        {
                            carsData.Hood = meshList[y].materials[z].color;
                        }
                        if (meshList[y].materials[z].name.Contains("_Roof"))
                        {
                            carsData.Roof = meshList[y].materials[z].color;
                        }
                        if (meshList[y].materials[z].name.Contains("_Glass"))
                        {
                            carsData.WindowTint = meshList[y].materials[z].color;
                        }
                        if (meshList[y].materials[z].name.Contains("_Wheels"))
                        {
                            carsData.Rim = meshList[y].materials[z].color;
                        }
                        if (meshList[y].materials[z].name.Contains("_Caliper"))
                        {
                            carsData.Calliper = meshList[y].materials[z].color;
                        }
                    }
                }

                SaveData.Instance.CarData.Add(carsData);
            }

            GSF_SaveLoad.SaveProgress();
        }
                
    }

    /// <summary>
    /// Applies the saved customization in CarData[index] to the displayed car. Materials are
    /// matched by substrings of their names, so a material whose name holds several tags takes each
    /// matching value in turn. Later blocks override earlier ones; for example, the metal settings
    /// replace the body, hood and roof colors set at the top.
    /// </summary>
    public void ReadData(int index)
    {
        List<MeshRenderer> meshList = new List<MeshRenderer>();
        Players[current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
        for (int y = 0; y < meshList.Count; y++)
        {
            for (int z = 0; z < meshList[y].materials.Length; z++)
            {
                if (meshList[y].materials[z].name.Contains("_Body"))
                {
                    meshList[y].materials[z].color = SaveData.Instance.CarData[index].FullBody;
                }
                if (meshList[y].materials[z].name.Contains("_Hood"))
                {
                    meshList[y].materials[z].color = SaveData.Instance.CarData[index].Hood;
                }
                if (meshList[y].materials[z].name.Contains("_Roof"))
                {
                    meshList[y].materials[z].color = SaveData.Instance.CarData[index].Roof;
                }
                if (meshList[y].materials[z].name.Contains("_Glass"))
                {
                    meshList[y].materials[z].color = SaveData.Instance.CarData[index].WindowTint;
                }
                if (meshList[y].materials[z].name.Contains("_Wheels"))
                {
                    meshList[y].materials[z].color = SaveData.Instance.CarData[index].Rim;
                }
                if (meshList[y].materials[z].name.Contains("_Caliper"))
                {
                    meshList[y].materials[z].color = SaveData.Instance.CarData[index].Calliper;
                }
            }
        }

        // Only one vinyl style is applied, checked in the order simple, colorful, Camaflog. The
        // saved index picks the texture from the car's VinylWork list, and the saved color tints
        // it.
        if (SaveData.Instance.CarData[index].SimpleVinyl)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[z].color = SaveData.Instance.CarData[current].SimpleVinylColor;
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<VinylWork>().CarVinyls.Simple[SaveData.Instance.CarData[index].SimpleIndex]);
                    }
                }
            }
        }
        else if (SaveData.Instance.CarData[index].ColorfullVinyl)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[z].color = SaveData.Instance.CarData[current].ColorfulVinylColor;
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<VinylWork>().CarVinyls.Colorful[SaveData.Instance.CarData[index].ColorfulIndex]);
                    }
                }
            }
        }
        else if (SaveData.Instance.CarData[index].CamaflogVinyl)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[z].color = SaveData.Instance.CarData[current].CamaflogVinylColor;
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<VinylWork>().CarVinyls.Camaflog[SaveData.Instance.CarData[index].CamaflogIndex]);
                    }
                }
            }
        }

        //shadows
        if (SaveData.Instance.CarData[index].LEDBool)
        {
            // Activates the LED object first and then rebuilds the renderer list, so renderers
            // under it that were skipped while inactive are included. Their _Shadow materials take
            // the saved LED color.
            meshList.Clear();
            Players[current].PlayerObject.GetComponent<VinylWork>().LED.SetActive(true);
            Players[current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_Shadow"))
                    {
                        meshList[i].materials[z].color = SaveData.Instance.CarData[index].LED;
                    }
                }
            }
        }

        //Wheels
        if (SaveData.Instance.CarData[index].WheelModel)
        {
            // Swaps the four wheel meshes, with wheels[0] to wheels[3] feeding FR, FL, BR and BL.
            // The saved model index picks the variation and the size index picks the mesh within
            // it. Every _Wheels material takes its texture and normal map from the variation in
            // wheels[0].
            Players[index].PlayerObject.GetComponent<WheelsWork>().FR.mesh = Players[index].PlayerObject.GetComponent<WheelsWork>().wheels[0].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            Players[index].PlayerObject.GetComponent<WheelsWork>().FL.mesh = Players[index].PlayerObject.GetComponent<WheelsWork>().wheels[1].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            Players[index].PlayerObject.GetComponent<WheelsWork>().BR.mesh = Players[index].PlayerObject.GetComponent<WheelsWork>().wheels[2].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            Players[index].PlayerObject.GetComponent<WheelsWork>().BL.mesh = Players[index].PlayerObject.GetComponent<WheelsWork>().wheels[3].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_Wheels"))
                    {
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<WheelsWork>().wheels[0].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].wheelTex);
                        meshList[i].materials[z].SetTexture("_BumpMap", Players[index].PlayerObject.GetComponent<WheelsWork>().wheels[0].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].NormalMaps);
                    }
                }
            }
        }

        //Metal
        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
        {
            // Full body metal gives body, hood and roof the same metal texture, a metallic value
            // of 1 and the startClr of the MetalWork on this GameObject.
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_Body"))
                    {
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                        meshList[i].materials[z].SetFloat("_Metallic", 1f);
                        meshList[i].materials[z].color = gameObject.GetComponent<MetalWork>().startClr;
                    }
                    if (meshList[i].materials[z].name.Contains("_Hood"))
                    {
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                        meshList[i].materials[z].SetFloat("_Metallic", 1f);
                        meshList[i].materials[z].color = gameObject.GetComponent<MetalWork>().startClr;
                    }
                    if (meshList[i].materials[z].name.Contains("_Roof"))
                    {
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                        meshList[i].materials[z].SetFloat("_Metallic", 1f);
                        meshList[i].materials[z].color = gameObject.GetComponent<MetalWork>().startClr;
                    }
                }
            }
        }
        // Runs after the full body block, so a separate hood or roof metal choice overrides the
        // full body texture on that part.
        if (SaveData.Instance.CarData[index].MetalBoolHood)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_Hood"))
                    {
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalHood]);
                        meshList[i].materials[z].SetFloat("_Metallic", 1f);
                        meshList[i].materials[z].color = gameObject.GetComponent<MetalWork>().startClr;
                    }
                }
            }
        }
        if (SaveData.Instance.CarData[index].MetalBoolRoof)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int z = 0; z < meshList[i].materials.Length; z++)
                {
                    if (meshList[i].materials[z].name.Contains("_Roof"))
                    {
                        meshList[i].materials[z].SetTexture("_MainTex", Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalRoof]);
                        meshList[i].materials[z].SetFloat("_Metallic", 1f);
                        meshList[i].materials[z].color = gameObject.GetComponent<MetalWork>().startClr;
                    }
                }
            }
        }

        // Camber and suspension distance are set on the RCC_CarControllerV3 of the car's first
        // child, with one saved value used for both front and rear.
        RCC_Customization.SetFrontCambers(Players[index].PlayerObject.transform.GetChild(0).GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].ChamberVal);
        RCC_Customization.SetRearCambers(Players[index].PlayerObject.transform.GetChild(0).GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].ChamberVal);
        RCC_Customization.SetFrontSuspensionsDistances(Players[index].PlayerObject.transform.GetChild(0).GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].SuspensionVal);
        RCC_Customization.SetRearSuspensionsDistances(Players[index].PlayerObject.transform.GetChild(0).GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].SuspensionVal);
    }

    /// <summary>
    /// Also shows best drift and best jump for the car on display, so CarData needs an entry at
    /// current.
    /// </summary>
    public void UpdateCurrencyMain()
    {

        MainCoinsTxt.text = SaveData.Instance.Coins.ToString();
        MainGemsTxt.text = SaveData.Instance.Gems.ToString();
        BestDrift.text = SaveData.Instance.CarData[current].BestDrift.ToString();
        BestJump.text = SaveData.Instance.CarData[current].BestJump.ToString();
    }

    public void UpdateCurrencyCustom()
    {
        CustomCoinsTxt.text = SaveData.Instance.Coins.ToString();
        CustomGemsTxt.text = SaveData.Instance.Gems.ToString();
    }

    public void UpdateStoreCurrency()
    {

        StoreCoins.text = SaveData.Instance.Coins.ToString();
        StoreGems.text = SaveData.Instance.Gems.ToString();
    }

    public void UpdateStoreGemsCurrency()
    {

        StoreGemCoins.text = SaveData.Instance.Coins.ToString();
        StoreGemGems.text = SaveData.Instance.Gems.ToString();
    }

    /// <summary>
    /// A balance equal to the price is enough. On success the car is marked owned, the screen is
    /// rebuilt, progress is saved and both currency panels are refreshed. Otherwise the popup shows
    /// the coin icon and DialogEnd hides it after a second.
    /// </summary>
    public void BuyBtnCoins()
    {
        if (SaveData.Instance.Coins >= Players[current].PriceCoins)
        {
            SaveData.Instance.Coins -= Players[current].PriceCoins;
            SaveData.Instance.CarsLock[current] = true;

            GetPlayerInfo();
            GSF_SaveLoad.SaveProgress();
            UpdateCurrencyCustom();
            UpdateCurrencyMain();
        }
        else
        {
            NotEnough.SetActive(true);
            NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = coins;
            StartCoroutine(DialogEnd());
        }
    }

    /// <summary>
    /// Gem counterpart of BuyBtnCoins, using the gem price and gem icon.
    /// </summary>
    public void BuyBtnGems()
    {
        if (SaveData.Instance.Gems >= Players[current].PriceGems)
        {
            SaveData.Instance.Gems -= Players[current].PriceGems;
            SaveData.Instance.CarsLock[current] = true;

            GetPlayerInfo();
            GSF_SaveLoad.SaveProgress();
            UpdateCurrencyCustom();
            UpdateCurrencyMain();
        }
        else
        {
            NotEnough.SetActive(true);
            NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = gems;
            StartCoroutine(DialogEnd());
        }
    }

    /// <summary>
    /// Started by a failed purchase; hides the popup after one second of scaled time.
    /// </summary>
    public IEnumerator DialogEnd()
    {
        yield return new WaitForSeconds(1f);
        NotEnough.SetActive(false);
    }

    /// <summary>
    /// Doubles each upgrade price once per level already bought. For example, an EnginePrice of 500
    /// with EngineIndex 3 becomes 500 × 2 × 2 × 2 = 4000. The result is written back into Players,
    /// so it builds on whatever values the array holds when this runs.
    /// </summary>
    public void PriceCal()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (SaveData.Instance.CarData[i].EngineIndex > 0)
            {
                for (int j = 0; j < SaveData.Instance.CarData[i].EngineIndex; j++)
                {
                    Players[i].EnginePrice = Players[i].EnginePrice * 2;
                }
            }
            if (SaveData.Instance.CarData[i].TurboIndex > 0)
            {
                for (int j = 0; j < SaveData.Instance.CarData[i].TurboIndex; j++)
                {
                    Players[i].TurboPrice = Players[i].TurboPrice * 2;
                }
            }
            if (SaveData.Instance.CarData[i].TireIndex > 0)
            {
                for (int j = 0; j < SaveData.Instance.CarData[i].TireIndex; j++)
                {
                    Players[i].TirePrice = Players[i].TirePrice * 2;
                }
            }
            if (SaveData.Instance.CarData[i].TransmissionIndex > 0)
            {
                for (int j = 0; j < SaveData.Instance.CarData[i].TransmissionIndex; j++)
                {
                    Players[i].TransPrice = Players[i].TransPrice * 2;
                }
            }
            if (SaveData.Instance.CarData[i].SuspensionIndex > 0)
            {
                for (int j = 0; j < SaveData.Instance.CarData[i].SuspensionIndex; j++)
                {
                    Players[i].SuspensionPrice = Players[i].SuspensionPrice * 2;
                }
            }
            if (SaveData.Instance.CarData[i].NitroIndex > 0)
            {
                for (int j = 0; j < SaveData.Instance.CarData[i].NitroIndex; j++)
                {
                    Players[i].NitroPrice = Players[i].NitroPrice * 2;
                }
            }
        }
    }

    /// <summary>
    /// Slides the mode panel into view over half a second with DOTween; ModeSelectionback moves it
    /// back to BgFrom.
    /// </summary>
    public void ModeSelection()
    {
        ModeScreen.transform.GetChild(0).DOLocalMove(BgTo.transform.localPosition, 0.5f);
    }

    public void ModeSelectionback()
    {
        ModeScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
    }

    /// <summary>
    /// Sets the premium and ad removal flags and saves. It then reloads the PlayerSelection scene
    /// so that Start hides the premium button.
    /// </summary>
    public void PremiumPurchase()
    {
        SaveData.Instance.RemoveAds = true;
        SaveData.Instance.Premium = true;
        GSF_SaveLoad.SaveProgress();
        SceneManager.LoadScene("PlayerSelection");
    }

    /// <summary>
    /// Adds Count gems, saves at once and refreshes the gem store texts.
    /// </summary>
    public void Gems(int Count)
    {
        SaveData.Instance.Gems += Count;
        GSF_SaveLoad.SaveProgress();
        UpdateStoreGemsCurrency();
    }
}
