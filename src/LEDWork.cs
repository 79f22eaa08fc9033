/*
 * Runs the LED colour editor for the currently selected car. LEDBtn opens it: it shows premium or
 * purchase buttons, hands the camera from GenericMoveCamera to tweens toward cameraPos, shows the
 * colour picker and sets LED, which makes Update paint the picker's colour onto the car's
 * "_Shadow" materials every frame. Leaving through BackBtn, or buying through Install and then
 * Yes, tweens the camera back and calls ReadData, which repaints from the saved CarData entry. Yes
 * buys only when Coins covers LEDPrice; otherwise a NotEnough notice replaces the objects in other
 * for 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Assets.Elenesski.Camera.Utilities;
using UnityEngine.UI;

public class LEDWork : MonoBehaviour
{
    public GSF_PlayerSelection playerSelection;
    public GameObject Cameraa;
    public GameObject cameraPos;
    public GameObject InitCameraPos;
    public GameObject ColorPicker;
    public GameObject ColorPickerPos;
    public Color StartClr;
    public bool LED;

    public Text CostText;
    public GameObject ConfirmationScreen;
    public Text PriceText;
    public Text BankTxt;
    public int LEDPrice;

    public GameObject LEDScreen;
    public GameObject customizeScreen;
    public GameObject PremiumBtn;
    public GameObject CostBtn;
    public GameObject ApplyBtn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (LED)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            // Only active MeshRenderers under the car are collected, and the list is rebuilt every
            // frame, so parts switched on later are picked up.
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    // A material counts as an LED surface when its name contains "_Shadow"; every
                    // other material keeps its colour.
                    if (meshList[i].materials[j].name.Contains("_Shadow"))
                    {
                        meshList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                    }
                }
            }
        }
    }

    public void LEDBtn()
    {
        // Non-premium players get only PremiumBtn, and CostBtn and ApplyBtn are left in whatever
        // state they already had.
        if(!SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(true);
        } else if (SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(false);
            CostBtn.SetActive(true);
            ApplyBtn.SetActive(true);
        }

        Cameraa.GetComponent<GenericMoveCamera>().enabled = false;
        Cameraa.transform.DOLocalMove(cameraPos.transform.localPosition, 0.5f);
        Cameraa.transform.DOLocalRotate(cameraPos.transform.localRotation.eulerAngles, 0.5f);

        ColorPicker.transform.localPosition = ColorPickerPos.transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerPos.transform.localRotation;
        ColorPicker.SetActive(true);
        // The preview starts from StartClr every time the editor opens, not from the colour saved
        // for this car.
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(StartClr);
        LED = true;

        CostText.text = LEDPrice.ToString();
        // The LED object is shown for the preview even if none was bought; when LEDBool is false,
        // ReadData hides it again on leaving.
        playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().LED.SetActive(true);
    }

    public void BackBtn()
    {
        Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
        Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
        Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
        ColorPicker.SetActive(false);
        ReadData(playerSelection.current);
        LED = false;
    }

    public void WriteData(int index)
    {
        // This changes CarData only in memory; Yes calls GSF_SaveLoad.SaveProgress right after it
        // to persist the change.
        SaveData.Instance.CarData[index].LED = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
        SaveData.Instance.CarData[index].LEDBool = true;
    }
    /// <summary>
    /// index selects the CarData entry, but the renderers painted are those of
    /// playerSelection.current, so callers pass the current index.
    /// </summary>
    public void ReadData(int index)
    {
        // Applies the stored CarData colour, so a preview that was not bought is undone.
        if(SaveData.Instance.CarData[index].LEDBool)
        {
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().LED.SetActive(true);
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_Shadow"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].LED;
                    }
                }
            }
        } else
        {
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().LED.SetActive(false);
        }
    }
    public void Install()
    {
        ConfirmationScreen.SetActive(true);
        PriceText.text = LEDPrice.ToString();
        BankTxt.text = SaveData.Instance.Coins.ToString();
    }
    public void Yes()
    {
        // A balance equal to the price is enough: 500 coins against a LEDPrice of 500 leaves 0.
        if (SaveData.Instance.Coins >= LEDPrice)
        {
            SaveData.Instance.Coins -= LEDPrice;

            WriteData(playerSelection.current);
            GSF_SaveLoad.SaveProgress();

            Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
            Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
            Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
            ColorPicker.SetActive(false);
            // ReadData runs after WriteData, so it repaints with the colour just bought and keeps
            // the LED object on.
            ReadData(playerSelection.current);
            LED = false;
            ConfirmationScreen.SetActive(false);
            LEDScreen.SetActive(false);
            customizeScreen.SetActive(true);
        } else
        {
            NotEnough.SetActive(true);
            for (int i = 0; i < other.Length; i++)
            {
                other[i].SetActive(false);
                StartCoroutine(Active());
            }
        }
    }
    public void No()
    {
        ConfirmationScreen.SetActive(false);
    }
    public GameObject NotEnough;
    public GameObject[] other;
    IEnumerator Active()
    {
        // After 1.5 seconds of scaled time the notice is hidden and every object in other is shown
        // again.
        yield return new WaitForSeconds(1.5f);

        NotEnough.SetActive(false);
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(true);
        }
    }
}
