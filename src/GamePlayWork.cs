/*
 * Runs a level in the play scene. Start picks the saved car, paints and tunes it from SaveData,
 * and hands it to the RCC camera. The start button then fades the screen, places the car at the
 * level's spawn point, sets up the HUD for drift, time-trial or stunt modes, and unlocks control
 * after a countdown. During play, UI buttons call the other methods to respawn, buy a checkpoint
 * skip or extra time with gems, switch grip and drift handling, and collect the reward. The player
 * field is set only by SpawnPlayer, so Update and the button handlers rely on Start having run
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayWork : MonoBehaviour
{
    /// <summary>
    /// Its first child holds the Image whose fillAmount FadeEnd resets to 0 before showing the
    /// meter in drift levels.
    /// </summary>
    public GameObject driftMeter;
    /// <summary>
    /// One entry per level, indexed by CurrentLevel - 1, so level 1 uses element 0; FadeEnd and
    /// ReSpawn both read it, and a level number past its length throws.
    /// </summary>
    public GameObject[] spawnPoint;
    public GameObject LevelStartPoints;
    public GameObject LevelStartScreen;
    /// <summary>
    /// Assigned by SpawnPlayer from PlayerCars; it stays null until Start has run, and Update reads
    /// it every frame.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// Scratch position that ReSpawn uses to lift the car one unit.
    /// </summary>
    public Vector3 temp;
    /// <summary>
    /// Heading in degrees, saved by ReSpawn and NextPoint before the car is moved.
    /// </summary>
    public float y;
    public GameObject NextSpawn;
    public GameObject CountDown;
    public GameObject StreetLights;
    public GameObject screen;
    /// <summary>
    /// Tracks the handling mode SwitchBehaviour last chose: false for Custom (shown as Grip), true
    /// for Drift.
    /// </summary>
    public bool On;
    /// <summary>
    /// Indexed by GameManager.Instance.CurrentPlayer; SpawnPlayer activates only that entry.
    /// </summary>
    public GameObject[] PlayerCars;
    public GameObject cameraa;
    /// <summary>
    /// Tint that ReadData gives to metal-finished body, hood and roof materials after their metal
    /// texture is set.
    /// </summary>
    public Color startClr;
    /// <summary>
    /// Scratch colour the toggle handlers use to force a label's alpha to 1.
    /// </summary>
    Color tempClr;
    /// <summary>
    /// Label states for the ABS and ECS buttons; both start false, so the first click on each shows
    /// OFF.
    /// </summary>
    bool ABS, ECS;
    public GameObject OtherElements;
    public Text CheckPoints;
    public GameObject HUD;
    public Text DriftText;
    public GameObject TimeAdd;
    public GameObject SpeedCams;
    public Text ReqDrift;
    public Text DoneDrift;
    /// <summary>
    /// While this is false, Update lets the camera pull back when the car goes faster than 10.
    /// </summary>
    public bool start;
    public GameObject Leavebutton;
	/// <summary>
	/// Shown for one second by NextPoint and AddTime when the player has no gem.
	/// </summary>
	public GameObject NotEnough;
    public GameObject Ramps;
    
    void Start()
    {
        // Forces the Custom handling preset so the scene starts in grip mode, which matches On
        // being false for SwitchBehaviour.
        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;

        // Must run before the first Update, which reads player.
        SpawnPlayer();

    }
    
    // Update is called once per frame
    void Update()
    {
        if(GameManager.Instance.DriftLevel)
        {
            // Shows the car's accumulated drift rounded to a whole number, e.g. 152.6 becomes 153,
            // beside the required value that FadeEnd wrote into ReqDrift.
            DoneDrift.text = Mathf.RoundToInt(player.GetComponent<CarScript>().TotalDrift).ToString();
        }
        // Eases the third-person camera distance by 1% of the remaining gap per frame: toward 3
        // while start is false and speed is over 10, otherwise back toward 2. From 2.0 at speed,
        // one frame gives 2.01, so the approach depends on frame rate.
        if (start == false && player.gameObject.GetComponent<RCC_CarControllerV3>().speed > 10)
        {
            cameraa.GetComponent<RCC_Camera>().TPSDistance = Mathf.Lerp(cameraa.GetComponent<RCC_Camera>().TPSDistance, 3, 0.01f);

        }
        else
        {
            cameraa.GetComponent<RCC_Camera>().TPSDistance = Mathf.Lerp(cameraa.GetComponent<RCC_Camera>().TPSDistance, 2, 0.01f);

        }
    }

    public void StartBtn()
    {
        // Starts the one-second fader; FadeEnd waits two seconds, so the level setup below happens
        // after the fade has finished.
        Fader.Instance.FadeIn(1f);
        StartCoroutine(FadeEnd());
    }
    
    /// <summary>
    /// Coroutine that prepares and starts the level: it activates the level, hides the preview
    /// objects, resets the car at the spawn point, configures the mode-specific HUD, runs the
    /// countdown and then hands control to the player.
    /// </summary>
    IEnumerator FadeEnd()
    {
        
        yield return new WaitForSeconds(2f);
        // Needs a GSF_GameController on this same GameObject.
        gameObject.GetComponent<GSF_GameController>().ActivateLevel();
         GA_TestLogEvents.Instance.GameAnalyticeEventStart("Level "+GameManager.Instance.CurrentLevel+" Start");
        LevelStartScreen.SetActive(false);
            LevelStartPoints.SetActive(false);
        SpeedCams.SetActive(false);
        Ramps.SetActive(false);
        // Levels are numbered from 1, so CurrentLevel 3 reads spawnPoint[2]; position and rotation
        // both come from that entry.
        player.transform.position = spawnPoint[GameManager.Instance.CurrentLevel-1].transform.position;
        player.transform.localRotation = spawnPoint[GameManager.Instance.CurrentLevel - 1].transform.localRotation;
        if (GameManager.Instance.DriftLevel)
        {
            driftMeter.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 0;
            driftMeter.SetActive(true);
            ReqDrift.text = GameManager.Instance.LevelDrift.ToString();
        }

        if (GameManager.Instance.TimeTrial)
        {
            TimeAdd.SetActive(true);
        }
        // Clears drift, speed and control so the car sits still at the start during the countdown;
        // control returns 3.6 seconds later.
        player.GetComponent<CarScript>().TotalDrift = 0;
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        player.GetComponent<RCC_CarControllerV3>().canControl = false;
      
        if(GameManager.Instance.StuntLevel)
        {
        NextSpawn.SetActive(true);
        }
        StreetLights.SetActive(false);
        OtherElements.SetActive(false);

        // The checkpoint counter shows CheckPointScript's current value in child 0 and "/" plus
        // the total in child 1, e.g. 0 and /8.
        CheckPoints.gameObject.SetActive(true);
        CheckPoints.transform.GetChild(0).GetComponent<Text>().text = CheckPointScript.Instance.current.ToString();
        CheckPoints.transform.GetChild(1).GetComponent<Text>().text = "/"+CheckPointScript.Instance.checkpoints.Length.ToString();
        Fader.Instance.FadeOut(1f);
        CountDown.SetActive(true);
        if(GameManager.Instance.TrafficMode)
        {
            // GameObject.Find returns only active objects, so the container must be active in the
            // scene when a traffic-mode level starts.
            GameObject.Find("TrafficCarsContainer").SetActive(false);
        }
          // Countdown length; the countdown is hidden and control enabled only after this wait.
          yield return new WaitForSeconds(3.6f);
          player.GetComponent<RCC_CarControllerV3>().canControl = true;

        CountDown.SetActive(false);
        Leavebutton.SetActive(true);
        Debug.Log("Drift Level "+GameManager.Instance.DriftLevel);
        Debug.Log("Stunt Level "+GameManager.Instance.StuntLevel);
        Debug.Log("Time Level "+GameManager.Instance.TimeTrial);
        Debug.Log(GameManager.Instance.LevelReward);
        
    }
     /// <summary>
     /// Puts the car back on the track. In stunt levels it goes to the parent of
     /// checkpoints[current - 1] (current 2 uses checkpoints[1]), or to the level spawn point when
     /// current is 0. In other levels it is lifted one unit where it stands.
     /// </summary>
     public void ReSpawn()
    {
        // The heading is read first, but only the non-stunt branch uses it.
        y = player.transform.eulerAngles.y;
        // A stunt level with no CheckPointScript falls through to the lift-in-place branch.
        if (GameManager.Instance.StuntLevel && CheckPointScript.Instance != null)
        {
            if (CheckPointScript.Instance.current >= 1)
            {
                player.transform.position = CheckPointScript.Instance.checkpoints[CheckPointScript.Instance.current - 1].transform.parent.transform.position;
                player.transform.localRotation = CheckPointScript.Instance.checkpoints[CheckPointScript.Instance.current - 1].transform.parent.transform.localRotation;
            }
            else
            {
                player.transform.position = spawnPoint[GameManager.Instance.CurrentLevel - 1].transform.position;
                player.transform.localRotation = spawnPoint[GameManager.Instance.CurrentLevel - 1].transform.localRotation;
            }
        }
        else
        {
            temp = player.transform.position;
            temp.y = temp.y + 1;
            player.transform.position = temp;
            // Pitch and roll are set to zero, and the car keeps its heading y.
            player.transform.localRotation = Quaternion.Euler(0, y, 0);
        }
    }

    /// <summary>
    /// Spends one gem to move the car to the parent of checkpoints[current] and saves the new gem
    /// count. Both branches pick that same checkpoint, so current must be below checkpoints.Length;
    /// with current 3 of 8, the car goes to checkpoints[3]'s parent. CheckPointScript.current is
    /// not changed here.
    /// </summary>
    public void NextPoint()
    {
        
        if (SaveData.Instance.Gems >= 1)
        {
            SaveData.Instance.Gems--;
            y = player.transform.eulerAngles.y;
            if (CheckPointScript.Instance.current + 1 != CheckPointScript.Instance.checkpoints.Length)
            {
                player.transform.position = CheckPointScript.Instance.checkpoints[CheckPointScript.Instance.current].transform.parent.transform.position;
                player.transform.localRotation = CheckPointScript.Instance.checkpoints[CheckPointScript.Instance.current].transform.parent.transform.localRotation;
            }
            else if (CheckPointScript.Instance.current + 1 == CheckPointScript.Instance.checkpoints.Length)
            {
                player.transform.position = CheckPointScript.Instance.checkpoints[CheckPointScript.Instance.current].transform.parent.transform.position;
                player.transform.localRotation = CheckPointScript.Instance.checkpoints[CheckPointScript.Instance.current].transform.parent.transform.localRotation;
            }
            // Saving after the gem is spent makes the lower count persist.
            GSF_SaveLoad.SaveProgress();
        }
        else
        {
            // Without a gem the warning appears and EndGem hides it after one second; nothing else
            // changes.
            NotEnough.SetActive(true);
            StartCoroutine(EndGem());
        }
    }
    public void GiveReward()
    {
        
        screen.SetActive(false);
        AudioListener.pause = false;
        // Adds the level's LevelReward to the coin total, e.g. 500 coins plus a reward of 200
        // gives 700; progress is not saved in this method.
        SaveData.Instance.Coins = SaveData.Instance.Coins + GameManager.Instance.LevelReward;
        // Time must run again before Active starts, because WaitForSeconds counts scaled time and
        // would never finish at a time scale of 0.
        Time.timeScale = 1;
        HUD.SetActive(true);
        DriftText.gameObject.SetActive(true);
        // The speed trap's first child is hidden now, and Active re-enables the trap's mesh
        // renderer three seconds later.
        GameManager.Instance.speedtrap.transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine(Active());
        
    }

    IEnumerator Active()
    {
        yield return new WaitForSeconds(3);
        GameManager.Instance.speedtrap.GetComponent<MeshRenderer>().enabled = true;
    }


    /// <summary>
    /// Toggles RCC handling between Drift and Custom and relabels the pressed button. It must be
    /// called from a UI button, because the label is child 2 of the EventSystem's currently
    /// selected object; with no selection this throws.
    /// </summary>
    public void SwitchBehaviour()
    {
        if (On==false)
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
            On = true;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().text = "Drift";
            // The label turns red, then its alpha is forced to 1 through tempClr.
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().color = new Color(255, 0, 0);
            tempClr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().color;
            tempClr.a = 1f;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().color = tempClr;

        }
       else if (On == true)
        {
            RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
            On = false;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().text = "Grip";
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().color = new Color(0, 255, 0);
            tempClr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().color;
            tempClr.a = 1f;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(2).GetComponent<Text>().color = tempClr;

        }
    }


    /// <summary>
    /// Enables the saved car, points the RCC camera at it, applies its saved look and tuning, and
    /// only then stores it in player.
    /// </summary>
    public void SpawnPlayer()
    {
       
        PlayerCars[GameManager.Instance.CurrentPlayer].SetActive(true);
        cameraa.GetComponent<RCC_Camera>().SetPlayerCar(PlayerCars[GameManager.Instance.CurrentPlayer]);
        ReadData(GameManager.Instance.CurrentPlayer);
        player = PlayerCars[GameManager.Instance.CurrentPlayer];
    }
    /// <summary>
    /// Applies the saved customisation for car index to its renderers and controller: base part
    /// colours, then at most one vinyl, LED underglow, wheel meshes and textures, metal finishes,
    /// and finally camber and suspension. Later steps override earlier ones on the same material;
    /// e.g. a metal hood replaces the saved hood colour with startClr. The renderers come from
    /// PlayerCars[CurrentPlayer] but the data comes from index, so both must refer to the same car,
    /// as SpawnPlayer ensures.
    /// </summary>
    public void ReadData(int index)
    {
        List<MeshRenderer> meshList = new List<MeshRenderer>();
        // Only active renderers are collected. Reading .materials gives each renderer its own
        // material instances, so these changes affect only this car.
        PlayerCars[GameManager.Instance.CurrentPlayer].gameObject.GetComponentsInChildren<MeshRenderer>(meshList);

        for (int i = 0; i < meshList.Count; i++)
        {
            for (int j = 0; j < meshList[i].materials.Length; j++)
            {
                // Matching is by substring of the material name, so one material can match several
                // tags, and each match reassigns its colour.
                if (meshList[i].materials[j].name.Contains("_Body"))
                {
                    meshList[i].materials[j].color = SaveData.Instance.CarData[index].FullBody;
                }
                if (meshList[i].materials[j].name.Contains("_Hood"))
                {
                    meshList[i].materials[j].color = SaveData.Instance.CarData[index].Hood;
                }
                if (meshList[i].materials[j].name.Contains("_Roof"))
                {
                    meshList[i].materials[j].color = SaveData.Instance.CarData[index].Roof;
                }
                if (meshList[i].materials[j].name.Contains("_Glass"))
                {
                    meshList[i].materials[j].color = SaveData.Instance.CarData[index].WindowTint;
                }
                if (meshList[i].materials[j].name.Contains("_Wheels"))
                {
                    meshList[i].materials[j].color = SaveData.Instance.CarData[index].Rim;
                }
                if (meshList[i].materials[j].name.Contains("_Caliper"))
                {
                    meshList[i].materials[j].color = SaveData.Instance.CarData[index].Calliper;
                }
            }
        }

        // Only one vinyl kind is applied, checked in the order simple, colourful, camouflage; its
        // saved index picks the texture from the matching list in VinylWork.
        if (SaveData.Instance.CarData[index].SimpleVinyl)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].SimpleVinylColor;

                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<VinylWork>().CarVinyls.Simple[SaveData.Instance.CarData[index].SimpleIndex]);
                    }
                }
            }
        }
        else if (SaveData.Instance.CarData[index].ColorfullVinyl)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].ColorfulVinylColor;

                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<VinylWork>().CarVinyls.Colorful[SaveData.Instance.CarData[index].ColorfulIndex]);
                    }
                }
            }
        }
        else if (SaveData.Instance.CarData[index].CamaflogVinyl)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].CamaflogVinylColor;

                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<VinylWork>().CarVinyls.Camaflog[SaveData.Instance.CarData[index].CamaflogIndex]);
                    }
                }
            }
        }
        // The list is rebuilt after the LED object is switched on, because GetComponentsInChildren
        // skips inactive children; the wheel and metal steps then also see the LED renderers.
        // Without LEDBool, those steps reuse the first list.
        if (SaveData.Instance.CarData[index].LEDBool)
        {
            meshList.Clear();
            PlayerCars[GameManager.Instance.CurrentPlayer].GetComponent<VinylWork>().LED.SetActive(true);
        
        
            PlayerCars[GameManager.Instance.CurrentPlayer].GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    // The _Shadow materials take the saved LED colour.
                    if (meshList[i].materials[j].name.Contains("_Shadow"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].LED;
                    }
                }
            }
        }
        // Each of the four wheel filters takes the mesh for the saved model and size from its own
        // wheels entry (0 to 3 for FR, FL, BR, BL); e.g. model 2 and size 1 read
        // wheels[k].Wheelvariations[2].WheelSizes[1].
        if (SaveData.Instance.CarData[index].WheelModel)
        {
            PlayerCars[index].GetComponent<WheelsWork>().FR.mesh = PlayerCars[index].GetComponent<WheelsWork>().wheels[0].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            PlayerCars[index].GetComponent<WheelsWork>().FL.mesh = PlayerCars[index].GetComponent<WheelsWork>().wheels[1].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            PlayerCars[index].GetComponent<WheelsWork>().BR.mesh = PlayerCars[index].GetComponent<WheelsWork>().wheels[2].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            PlayerCars[index].GetComponent<WheelsWork>().BL.mesh = PlayerCars[index].GetComponent<WheelsWork>().wheels[3].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].WheelSizes[SaveData.Instance.CarData[index].wheelSizeIndex];
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_Wheels"))
                    {
                        // The texture and normal map come from wheels[0] for every wheel material.
                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<WheelsWork>().wheels[0].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].wheelTex);
                        meshList[i].materials[j].SetTexture("_BumpMap", PlayerCars[index].GetComponent<WheelsWork>().wheels[0].Wheelvariations[SaveData.Instance.CarData[index].wheelModelIndex].NormalMaps);
                    }
                }
            }
        }
        // Metal finish sets the texture, metallic 1 and the startClr tint, overwriting the colours
        // set above; every saved part (full body, hood, roof) shows its own.
        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if(meshList[i].materials[j].name.Contains("_Body"))
                    {
                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                        meshList[i].materials[j].SetFloat("_Metallic", 1);
                        meshList[i].materials[j].color = startClr;
                    }
                    if(meshList[i].materials[j].name.Contains("_Hood"))
                    {
                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                        meshList[i].materials[j].SetFloat("_Metallic", 1);
                        meshList[i].materials[j].color = startClr;
                    }
                    if(meshList[i].materials[j].name.Contains("_Roof"))
                    {
                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                        meshList[i].materials[j].SetFloat("_Metallic", 1);
                        meshList[i].materials[j].color = startClr;
                    }
                }
            }
        }
        // Runs after the full-body step, so a separate hood metal replaces the full-body texture
        // on the hood; the roof step below works the same way.
        if(SaveData.Instance.CarData[index].MetalBoolHood)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    
                    if (meshList[i].materials[j].name.Contains("_Hood"))
                    {
                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalHood]);
                        meshList[i].materials[j].SetFloat("_Metallic", 1);
                        meshList[i].materials[j].color = startClr;
                    }
                    
                }
            }
        }
        if (SaveData.Instance.CarData[index].MetalBoolRoof)
        {
            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                   
                    if (meshList[i].materials[j].name.Contains("_Roof"))
                    {
                        meshList[i].materials[j].SetTexture("_MainTex", PlayerCars[index].GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalRoof]);
                        meshList[i].materials[j].SetFloat("_Metallic", 1);
                        meshList[i].materials[j].color = startClr;
                    }
                }
            }
        }
        // Camber and suspension each use one saved value for both axles.
        RCC_Customization.SetFrontCambers(PlayerCars[index].GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].ChamberVal);
        RCC_Customization.SetRearCambers(PlayerCars[index].GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].ChamberVal);
        RCC_Customization.SetFrontSuspensionsDistances(PlayerCars[index].GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].SuspensionVal);
        RCC_Customization.SetRearSuspensionsDistances(PlayerCars[index].GetComponent<RCC_CarControllerV3>(), SaveData.Instance.CarData[index].SuspensionVal);
    }


    /// <summary>
    /// Toggles the ABS flag and the text of child 0 of the clicked button: true shows OFF in red,
    /// false shows ON in green. Like SwitchBehaviour, it needs a selected UI object.
    /// </summary>
    public void OnClickAbs()
    {
        if (ABS == false)
        {
            ABS = true;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().text = "OFF";
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(255, 0, 0);
            tempClr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color;
            tempClr.a = 1f;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = tempClr;

        }
        else if (ABS == true)
        {
            ABS = false;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().text = "ON";
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(0, 255, 0);
            tempClr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color;
            tempClr.a = 1f;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = tempClr;

        }
    }
    /// <summary>
    /// Same toggle as OnClickAbs, for the ECS flag.
    /// </summary>
    public void OnClickECS()
    {
        if (ECS == false)
        {
            ECS = true;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().text = "OFF";
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(255, 0, 0);
            tempClr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color;
            tempClr.a = 1f;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = tempClr;

        }
        else if (ECS == true)
        {
            ECS = false;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().text = "ON";
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = new Color(0, 255, 0);
            tempClr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color;
            tempClr.a = 1f;
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().color = tempClr;

        }
    }

    public void Repair()
    {
        // Only sets the controller's repairNow flag; RCC_CarControllerV3 carries out the repair.
        player.GetComponent<RCC_CarControllerV3>().repairNow = true;
    }

    /// <summary>
    /// Spends one gem to add 5 to the level time in GSF_GameController, e.g. 30 becomes 35, then
    /// saves; without a gem it shows the warning instead.
    /// </summary>
    public void AddTime()
    {

        if (SaveData.Instance.Gems >= 1)
        {
            SaveData.Instance.Gems--;
            gameObject.GetComponent<GSF_GameController>().LevelTime += 5;

            GSF_SaveLoad.SaveProgress();
        }
        else
        {
            NotEnough.SetActive(true);
            StartCoroutine(EndGem());
        }
    }

    public void cameraBtn()
    {
        // Cycles the RCC camera mode.
        cameraa.GetComponent<RCC_Camera>().ChangeCamera();
        
    }
    /// <summary>
    /// Each press starts its own timer, so with quick repeats the first timer to finish already
    /// hides the warning.
    /// </summary>
    IEnumerator EndGem()
    {
        
        yield return new WaitForSeconds(1f);
        NotEnough.SetActive(false);
    }


}
