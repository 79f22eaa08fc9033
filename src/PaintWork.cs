/*
 * Runs a paint shop for the selected car. One of five entry methods picks a part (full body, hood,
 * roof, rims or calipers), turns off GenericMoveCamera, tweens the camera and a background panel
 * into place and opens a color picker set to the saved color. While that part's flag is set,
 * Update copies the picker's color onto the car's materials every frame as a live preview. Back
 * drops the preview by reloading saved colors through ReadData. InstallPaint and Yes charge coins,
 * store the color through WriteData, save progress and restore the view the same way. The five
 * boolean flags are the only shared mode state, and each method checks them in the same order and
 * acts on the first one that is true.
 */
using Assets.Elenesski.Camera.Utilities;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a MetalWork component on the same GameObject, whose startClr ReadData uses as the metal
/// tint. Each car's PlayerObject needs a WheelsWork component, which supplies the plain MainTexture
/// and the MetalTextures array.
/// </summary>
public class PaintWork : MonoBehaviour
{
    /// <summary>
    /// Camera target transforms, one per part: index 0 full body, 1 hood, 2 roof, 3 rim, 4 caliper.
    /// Only their local position and rotation are read, so the array needs at least five entries.
    /// </summary>
    public GameObject[] CameraAngles;
    /// <summary>
    /// Must carry a GenericMoveCamera. It stays disabled for as long as a part is being painted,
    /// and Back or a paid Yes enables it again.
    /// </summary>
    public GameObject Camera;
    /// <summary>
    /// Must carry a ColorPickerTriangle. Its TheColor is the color that is previewed and stored,
    /// and SetNewColor sets it from save data when a part is chosen.
    /// </summary>
    public GameObject ColorPicker;
    /// <summary>
    /// Mode flags, set by the matching entry method and cleared by Back or a paid Yes. Nothing
    /// stops two from being true at once. Update, Back, ReadData, WriteData, InstallPaint and Yes
    /// all test them in the order full body, hood, roof, rim, caliper and act only on the first
    /// that is true.
    /// </summary>
    public bool ChangeClrFullBofy;
    public bool ChangeClrHood;
    public bool ChangeClrRoof;
    public bool ChangeClrRim;
    public bool ChangeClrCalliper;
    /// <summary>
    /// Supplies the current car index (current) and the car objects (Players[i].PlayerObject). The
    /// same index selects the car's entry in SaveData.Instance.CarData.
    /// </summary>
    public GSF_PlayerSelection playerSelection;
    /// <summary>
    /// Child 0 is a panel tweened between BgPos and BgBackPos, and child 1 is shown only while a
    /// part is being painted. Both children must exist, or GetChild throws.
    /// </summary>
    public GameObject Paint;
    /// <summary>
    /// BgPos is the local position panel child 0 slides to when painting starts, and BgBackPos is
    /// where it slides back to when painting ends.
    /// </summary>
    public GameObject BgPos;
    public GameObject BgBackPos;
    /// <summary>
    /// Where the picker is placed for each part, indexed like CameraAngles. The picker jumps there
    /// at once, without a tween.
    /// </summary>
    public GameObject[] ColorPickerAngles;
    /// <summary>
    /// Camera pose that is tweened back to whenever painting ends, whether through Back or a paid
    /// Yes.
    /// </summary>
    public GameObject CameraInitPos;
    /// <summary>
    /// Purchase dialog opened by InstallPaint. No or a paid Yes closes it, but it stays open when
    /// coins fall short.
    /// </summary>
    public GameObject ConfirmationScreen;
    /// <summary>
    /// PriceText and BankTxt are the dialog's price and coin-balance labels, both filled in by
    /// InstallPaint.
    /// </summary>
    public Text PriceText;
    public Text BankTxt;
    /// <summary>
    /// Coin cost per part. Each is used for display in CostText and PriceText and for the check and
    /// deduction in Yes.
    /// </summary>
    public int PriceFullBody;
    public int PriceHood;
    public int PriceRoof;
    public int PriceRim;
    public int PriceCaliper;
    /// <summary>
    /// Shown for 1.5 seconds when coins fall short, while every object in other is hidden and later
    /// shown again by Active.
    /// </summary>
    public GameObject NotEnough;
    public GameObject[] other;
    /// <summary>
    /// Activated after a paid Yes; nothing in this class hides it.
    /// </summary>
    public GameObject BackBtn;
    /// <summary>
    /// Label in the paint view that each entry method sets to the chosen part's price.
    /// </summary>
    public Text CostText;

    void Start()
    {

    }

    /// <summary>
    /// Live preview. While a mode flag is set, each frame gathers the current car's MeshRenderers
    /// and writes the picker's color onto every material whose name contains the part's tag.
    /// Nothing is stored here, and ReadData later undoes the preview from SaveData. With no flag
    /// set it does nothing.
    /// </summary>
    void Update()
    {
        if (ChangeClrFullBofy)
        {
            // The list is rebuilt every frame from the car at playerSelection.current, so a change
            // of current car shows on the next frame. A car with no MeshRenderers simply leaves
            // the loops empty.
            List<MeshRenderer> mrList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);
            for (int i = 0; i < mrList.Count; i++)
            {
                // Renderer.materials returns this renderer's own material instances, so the tint
                // reaches only this car's copies and not the shared assets. Names are matched with
                // Contains, which still matches after Unity appends its instance suffix to a
                // copied material's name.
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    // Full-body mode paints body, hood and roof together. A material whose name
                    // holds more than one tag passes each matching check and gets the same color
                    // each time.
                    if (mrList[i].materials[j].name.Contains("_Body"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                        // When the saved car has a full-body metal finish, the preview drops it:
                        // metallic goes to 0 and the plain MainTexture from the car's WheelsWork
                        // goes back on, so the picked color shows as flat paint. Only
                        // MetalBoolFullBody is checked in this mode, for hood and roof materials
                        // too.
                        if (SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<WheelsWork>().MainTexture);

                        }
                    }
                    if (mrList[i].materials[j].name.Contains("_Hood"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                        if (SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<WheelsWork>().MainTexture);

                        }
                    }
                    if (mrList[i].materials[j].name.Contains("_Roof"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                        if (SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<WheelsWork>().MainTexture);

                        }
                    }
                }
            }
        }

        else if (ChangeClrHood)
        {
            List<MeshRenderer> mrList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Hood"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                        // A hood preview strips metal if either the hood's own finish or the
                        // full-body finish is saved as metal, matching the two cases in which
                        // ReadData puts metal on the hood.
                        if (SaveData.Instance.CarData[playerSelection.current].MetalBoolHood || SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<WheelsWork>().MainTexture);

                        }
                    }
                }
            }
        }
        else if (ChangeClrRoof)
        {
            List<MeshRenderer> mrList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Roof"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                        // The roof follows the same rule, using its own metal flag or the
                        // full-body one.
                        if (SaveData.Instance.CarData[playerSelection.current].MetalBoolRoof || SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<WheelsWork>().MainTexture);

                        }
                    }
                }
            }
        }
        else if (ChangeClrRim)
        {
            List<MeshRenderer> mrList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    // Rims and calipers have no metal handling; only the color of materials tagged
                    // _Wheels or _Caliper changes.
                    if (mrList[i].materials[j].name.Contains("_Wheels"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                       
                    }
                }
            }
        }
        else if (ChangeClrCalliper)
        {
            List<MeshRenderer> mrList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Caliper"))
                    {
                        mrList[i].materials[j].color = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point for full-body painting. The other four entry methods repeat these steps with
    /// their own index, saved color, price and flag. The panel and camera tween over 0.5 seconds
    /// while the picker moves at once.
    /// </summary>
    public void FullBodyPaint()
    {
        // The false argument turns off DOTween snapping, so the panel moves smoothly instead of
        // rounding to whole units.
        Paint.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f, false);
        Camera.GetComponent<GenericMoveCamera>().enabled = false;
        Camera.transform.DOLocalMove(CameraAngles[0].transform.localPosition, 0.5f, false);
        // Rotation is tweened to the target's local Euler angles, and RotateMode.Fast takes the
        // shortest way round.
        Camera.transform.DOLocalRotate(CameraAngles[0].transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
        ColorPicker.transform.localPosition = ColorPickerAngles[0].transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerAngles[0].transform.localRotation;
        ColorPicker.SetActive(true);
        // Sets the picker to the part's saved color, so the first preview frame shows the saved
        // color rather than whatever was picked last.
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(SaveData.Instance.CarData[playerSelection.current].FullBody);
        CostText.text = PriceFullBody.ToString();

        // Set after the picker has its color, so from the next frame Update writes the picker's
        // color onto the car. The other flags are not cleared here, so calling a second entry
        // method while one is active leaves two flags set, and the earlier one in the check order
        // decides.
        ChangeClrFullBofy = true;
        Paint.transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps as FullBodyPaint with index 1, the saved Hood color, PriceHood and the hood flag.
    /// </summary>
    public void HoodPaint()
    {
        Paint.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f, false);
        Camera.GetComponent<GenericMoveCamera>().enabled = false;
        Camera.transform.DOLocalMove(CameraAngles[1].transform.localPosition, 0.5f, false);
        Camera.transform.DOLocalRotate(CameraAngles[1].transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
        ColorPicker.transform.localPosition = ColorPickerAngles[1].transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerAngles[1].transform.localRotation;
        ColorPicker.SetActive(true);
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(SaveData.Instance.CarData[playerSelection.current].Hood);
        CostText.text = PriceHood.ToString();

        ChangeClrHood = true;
        Paint.transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps with index 2, the saved Roof color, PriceRoof and the roof flag.
    /// </summary>
    public void RoofPaint()
    {
        Paint.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f, false);
        Camera.GetComponent<GenericMoveCamera>().enabled = false;
        Camera.transform.DOLocalMove(CameraAngles[2].transform.localPosition, 0.5f, false);
        Camera.transform.DOLocalRotate(CameraAngles[2].transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
        ColorPicker.transform.localPosition = ColorPickerAngles[2].transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerAngles[2].transform.localRotation;
        ColorPicker.SetActive(true);
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(SaveData.Instance.CarData[playerSelection.current].Roof);
        CostText.text = PriceRoof.ToString();

        ChangeClrRoof = true;
        Paint.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Same steps with index 3, the saved Rim color, PriceRim and the rim flag.
    /// </summary>
    public void RimPaint()
    {
        Paint.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f, false);
        Camera.GetComponent<GenericMoveCamera>().enabled = false;
        Camera.transform.DOLocalMove(CameraAngles[3].transform.localPosition, 0.5f, false);
        Camera.transform.DOLocalRotate(CameraAngles[3].transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
        ColorPicker.transform.localPosition = ColorPickerAngles[3].transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerAngles[3].transform.localRotation;
        ColorPicker.SetActive(true);
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(SaveData.Instance.CarData[playerSelection.current].Rim);
        CostText.text = PriceRim.ToString();

        ChangeClrRim = true;
        Paint.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Same steps with index 4, the saved Calliper color, PriceCaliper and the caliper flag.
    /// </summary>
    public void CalliperPaint()
    {
        Paint.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f, false);
        Camera.GetComponent<GenericMoveCamera>().enabled = false;
        Camera.transform.DOLocalMove(CameraAngles[4].transform.localPosition, 0.5f, false);
        Camera.transform.DOLocalRotate(CameraAngles[4].transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
        ColorPicker.transform.localPosition = ColorPickerAngles[4].transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerAngles[4].transform.localRotation;
        ColorPicker.SetActive(true);
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(SaveData.Instance.CarData[playerSelection.current].Calliper);
        CostText.text = PriceCaliper.ToString();


        ChangeClrCalliper = true;
        Paint.transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves paint mode without buying. It hides the paint controls, slides the panel back to
    /// BgBackPos, re-enables GenericMoveCamera, tweens the camera to CameraInitPos and hides the
    /// picker. With no flag set it does nothing.
    /// </summary>
    public void Back()
    {
        if (ChangeClrFullBofy)
        {
            Paint.transform.GetChild(1).gameObject.SetActive(false);

            Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
            Camera.GetComponent<GenericMoveCamera>().enabled = true;
            Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
            Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
            ColorPicker.SetActive(false);
            // ReadData must run while the flag is still set, because it uses the flags to choose
            // which parts to restore. Clearing the flag first would leave the previewed color on
            // the car.
            ReadData(playerSelection.current);
            ChangeClrFullBofy = false;
        }
        else if (ChangeClrHood)
        {
            Paint.transform.GetChild(1).gameObject.SetActive(false);

            Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
            Camera.GetComponent<GenericMoveCamera>().enabled = true;
            Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
            Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
            ColorPicker.SetActive(false);
            // Same order as the full-body branch, restoring first and clearing the flag second;
            // the remaining branches keep it too.
            ReadData(playerSelection.current);
            ChangeClrHood = false;
        }
        else if (ChangeClrRoof)
        {
            Paint.transform.GetChild(1).gameObject.SetActive(false);

            Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
            Camera.GetComponent<GenericMoveCamera>().enabled = true;
            Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
            Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
            ColorPicker.SetActive(false);
            ReadData(playerSelection.current);
            ChangeClrRoof = false;
        }
        else if (ChangeClrRim)
        {
            Paint.transform.GetChild(1).gameObject.SetActive(false);

            Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
            Camera.GetComponent<GenericMoveCamera>().enabled = true;
            Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
            Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
            ColorPicker.SetActive(false);
            ReadData(playerSelection.current);
            ChangeClrRim = false;
        }
        else if (ChangeClrCalliper)
        {
            Paint.transform.GetChild(1).gameObject.SetActive(false);

            Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
            Camera.GetComponent<GenericMoveCamera>().enabled = true;
            Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
            Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
            ColorPicker.SetActive(false);
            ReadData(playerSelection.current);
            ChangeClrCalliper = false;
        }
    }

    /// <summary>
    /// Puts the saved look back onto the parts of the active mode, undoing any preview from Update.
    /// Renderers always come from the car at playerSelection.current, while saved data and textures
    /// are looked up at index. Every caller passes playerSelection.current, so both refer to the
    /// same car.
    /// </summary>
    public void ReadData(int index)
    {
        List<MeshRenderer> mrList = new List<MeshRenderer>();
        playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);

        if (ChangeClrFullBofy)
        {
            
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Body"))
                    {
                        // A saved full-body metal finish wins over the stored color. The texture
                        // at MetalTextures[MetalFullBody] goes on, metallic goes to 1 and the
                        // color resets to startClr, re-applying what Update stripped during the
                        // preview. MetalFullBody must be a valid index into that car's
                        // MetalTextures. Without metal only the color is restored, and texture and
                        // metallic are left as they are.
                        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                            mrList[i].materials[j].SetFloat("_Metallic", 1f);
                            mrList[i].materials[j].color = this.gameObject.GetComponent<MetalWork>().startClr;
                        }
                        else
                        {
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].FullBody;
                        }

                    }
                    // Hood and roof follow the same rule and fall back to their own saved Hood and
                    // Roof colors when the full-body finish is not metal.
                    if (mrList[i].materials[j].name.Contains("_Hood"))
                    {
                        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                            mrList[i].materials[j].SetFloat("_Metallic", 1f);
                            mrList[i].materials[j].color = this.gameObject.GetComponent<MetalWork>().startClr;
                        }
                        else
                        {
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Hood;
                        }

                    }
                    if (mrList[i].materials[j].name.Contains("_Roof"))
                    {
                        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                            mrList[i].materials[j].SetFloat("_Metallic", 1f);
                            mrList[i].materials[j].color = this.gameObject.GetComponent<MetalWork>().startClr;
                        }
                        else
                        {
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Roof;
                        }

                    }
                }
            }
        }

        else if (ChangeClrHood)
        {
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Hood"))
                    {
                        // The hood's own metal finish shows first, then the full-body one, as in
                        // the garage's saved look.
                        if (SaveData.Instance.CarData[index].MetalBoolHood || SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            // Example: with MetalBoolHood true and MetalHood 2, MetalTextures[2]
                            // is used whatever MetalFullBody holds. With MetalBoolHood false and
                            // MetalBoolFullBody true, MetalTextures[MetalFullBody] is used.
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalBoolHood ? SaveData.Instance.CarData[index].MetalHood : SaveData.Instance.CarData[index].MetalFullBody]);
                            mrList[i].materials[j].SetFloat("_Metallic", 1f);
                            mrList[i].materials[j].color = this.gameObject.GetComponent<MetalWork>().startClr;
                        }
                        else
                        {
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Hood;
                        }

                    }
                }
            }
        }

        else if (ChangeClrRoof)
        {
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Roof"))
                    {
                        if (SaveData.Instance.CarData[index].MetalBoolRoof || SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            // The roof mirrors the hood, using the roof's own metal index when
                            // MetalBoolRoof is set and the full-body one otherwise.
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalBoolRoof ? SaveData.Instance.CarData[index].MetalRoof : SaveData.Instance.CarData[index].MetalFullBody]);
                            mrList[i].materials[j].SetFloat("_Metallic", 1f);
                            mrList[i].materials[j].color = this.gameObject.GetComponent<MetalWork>().startClr;
                        }
                        else
                        {
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Roof;
                        }

                    }
                }
            }
        }
        else if (ChangeClrRim)
        {
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    // Rims and calipers only get their saved colors back.
                    if (mrList[i].materials[j].name.Contains("_Wheels"))
                    {
                        mrList[i].materials[j].color = SaveData.Instance.CarData[index].Rim;

                    }
                }
            }
        }
        else if (ChangeClrCalliper)
        {
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Caliper"))
                    {
                        mrList[i].materials[j].color = SaveData.Instance.CarData[index].Calliper;

                    }
                }
            }
        }
    }
    /// <summary>
    /// Stores the picker's color in SaveData.Instance.CarData[index] for the parts of the active
    /// mode; writing to disk is left to the caller. A saved field changes only when the car has at
    /// least one material with that part's tag, so in full-body mode a car without a _Roof material
    /// keeps its old Roof color. The field is written once per matching material, with the same
    /// value each time.
    /// </summary>
    public void WriteData(int index)
    {
        List<MeshRenderer> mrList = new List<MeshRenderer>();
        playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren(mrList);

        if (ChangeClrFullBofy)
        {
            
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Body"))
                    {
                        // Painting drops a metal full-body finish. The material goes back to
                        // non-metal with the plain texture and the old saved color, and
                        // MetalBoolFullBody is cleared on playerSelection.current, the same entry
                        // as index for every caller. Once the flag is cleared, later materials
                        // skip this branch. The ReadData that follows then shows the new color.
                        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MainTexture);
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].FullBody;
                            SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody = false;
                        }
                        // The color is stored after the metal check, so the check and the color
                        // reset above still see the old values.
                        SaveData.Instance.CarData[index].FullBody = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;

                    }
                    if (mrList[i].materials[j].name.Contains("_Hood"))
                    {
                        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MainTexture);
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Hood;
                            SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody = false;
                        }
                        SaveData.Instance.CarData[index].Hood = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;


                    }
                    if (mrList[i].materials[j].name.Contains("_Roof"))
                    {
                        if (SaveData.Instance.CarData[index].MetalBoolFullBody)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MainTexture);
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Roof;
                            SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody = false;
                        }
                        SaveData.Instance.CarData[index].Roof = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                    }
                }
            }

        }

        else if (ChangeClrHood)
        {
            

            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Hood"))
                    {
                        // Only the hood's own metal flag is cleared here and MetalBoolFullBody
                        // stays as it is, so if that flag is set, the following ReadData still
                        // puts the full-body metal on the hood.
                        if (SaveData.Instance.CarData[index].MetalBoolHood)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MainTexture);
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Hood;
                            SaveData.Instance.CarData[playerSelection.current].MetalBoolHood = false;
                        }
                        SaveData.Instance.CarData[index].Hood = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;


                    }
                }
            }
        }

        else if (ChangeClrRoof)
        {
            

            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Roof"))
                    {
                        // The roof works the same way, clearing only MetalBoolRoof.
                        if (SaveData.Instance.CarData[index].MetalBoolRoof)
                        {
                            mrList[i].materials[j].SetFloat("_Metallic", 0f);
                            mrList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.GetComponent<WheelsWork>().MainTexture);
                            mrList[i].materials[j].color = SaveData.Instance.CarData[index].Roof;
                            SaveData.Instance.CarData[playerSelection.current].MetalBoolRoof = false;
                        }
                        SaveData.Instance.CarData[index].Roof = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;


                    }
                }
            }
        }
        else if (ChangeClrRim)
        {
            

            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    // Rims and calipers change no material here and only store the new color,
                    // which the following ReadData then applies.
                    if (mrList[i].materials[j].name.Contains("_Wheels"))
                    {                       
                       
                        SaveData.Instance.CarData[index].Rim = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;

                    }
                }
            }
        }
        else if (ChangeClrCalliper)
        {
            for (int i = 0; i < mrList.Count; i++)
            {
                for (int j = 0; j < mrList[i].materials.Length; j++)
                {
                    if (mrList[i].materials[j].name.Contains("_Caliper"))
                    {
                        SaveData.Instance.CarData[index].Calliper = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the purchase dialog and fills in the active part's price from its Price field and the
    /// current coin balance. With no flag set, the dialog still opens and its labels keep their old
    /// text.
    /// </summary>
    public void InstallPaint(int Price)
    {
        ConfirmationScreen.SetActive(true);
        if (ChangeClrFullBofy)
        {
            PriceText.text = PriceFullBody.ToString();
            // The balance is read once when the dialog opens, and nothing in this class refreshes
            // it while the dialog stays up.
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
        else if (ChangeClrHood)
        {
            PriceText.text = PriceHood.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
        else if (ChangeClrRoof)
        {
            PriceText.text = PriceRoof.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
        else if (ChangeClrRim)
        {
            PriceText.text = PriceRim.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
        else if (ChangeClrCalliper)
        {
            PriceText.text = PriceCaliper.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
    }

    /// <summary>
    /// Confirms the purchase for the active part. With enough coins it deducts the price, stores
    /// the color through WriteData, saves progress, leaves paint mode the same way Back does and
    /// closes the dialog. The check is inclusive: 300 coins buy a 300-coin part and leave 0, while
    /// 299 coins do not.
    /// </summary>
    public void Yes()
    {
        if (ChangeClrFullBofy)
        {
            if (SaveData.Instance.Coins >= PriceFullBody)
            {
                // The deduction and WriteData both come before SaveProgress, so the saved game
                // holds the new balance and the new color together.
                SaveData.Instance.Coins -= PriceFullBody;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                Paint.transform.GetChild(1).gameObject.SetActive(false);

                Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
                Camera.GetComponent<GenericMoveCamera>().enabled = true;
                Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
                Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
                ColorPicker.SetActive(false);
                // ReadData now finds the new color in SaveData, so the car keeps the paint that
                // was just bought. It runs before the flag is cleared for the same reason as in
                // Back.
                ReadData(playerSelection.current);
                ChangeClrFullBofy = false;
                ConfirmationScreen.SetActive(false);
                BackBtn.SetActive(true);
            }
            else
            {
                // When coins fall short, the dialog stays open and paint mode stays active.
                // NotEnough is shown and every object in other is hidden. Active is started inside
                // the loop, once per entry of other, and each run waits 1.5 seconds and then
                // restores the same state. If other is empty, no coroutine starts and NotEnough
                // stays visible.
                NotEnough.SetActive(true);
                for (int i = 0; i < other.Length; i++)
                {
                    other[i].SetActive(false);
                    StartCoroutine(Active());
                }
            }
        }
        else if (ChangeClrHood)
        {
            // The hood, roof, rim and caliper branches repeat the full-body steps with their own
            // price and flag.
            if (SaveData.Instance.Coins >= PriceHood)
            {
                SaveData.Instance.Coins -= PriceHood;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                Paint.transform.GetChild(1).gameObject.SetActive(false);

                Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
                Camera.GetComponent<GenericMoveCamera>().enabled = true;
                Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
                Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
                ColorPicker.SetActive(false);
                ReadData(playerSelection.current);
                ChangeClrHood = false;
                ConfirmationScreen.SetActive(false);
                BackBtn.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
                for (int i = 0; i < other.Length; i++)
                {
                    other[i].SetActive(false);
                    StartCoroutine(Active());
                }
            }
        }
        else if (ChangeClrRoof)
        {
            if (SaveData.Instance.Coins >= PriceRoof)
            {
                SaveData.Instance.Coins -= PriceRoof;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                Paint.transform.GetChild(1).gameObject.SetActive(false);

                Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
                Camera.GetComponent<GenericMoveCamera>().enabled = true;
                Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
                Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
                ColorPicker.SetActive(false);
                ReadData(playerSelection.current);
                ChangeClrRoof = false;
                ConfirmationScreen.SetActive(false);
                BackBtn.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
                for (int i = 0; i < other.Length; i++)
                {
                    other[i].SetActive(false);
                    StartCoroutine(Active());
                }
            }
        }
        else if (ChangeClrRim)
        {
            if (SaveData.Instance.Coins >= PriceRim)
            {
                SaveData.Instance.Coins -= PriceRim;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                Paint.transform.GetChild(1).gameObject.SetActive(false);

                Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
                Camera.GetComponent<GenericMoveCamera>().enabled = true;
                Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
                Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
                ColorPicker.SetActive(false);
                ReadData(playerSelection.current);
                ChangeClrRim = false;
                ConfirmationScreen.SetActive(false);
                BackBtn.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
                for (int i = 0; i < other.Length; i++)
                {
                    other[i].SetActive(false);
                    StartCoroutine(Active());
                }
            }
        }
        else if (ChangeClrCalliper)
        {
            if (SaveData.Instance.Coins >= PriceCaliper)
            {
                SaveData.Instance.Coins -= PriceCaliper;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                Paint.transform.GetChild(1).gameObject.SetActive(false);

                Paint.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f, false);
                Camera.GetComponent<GenericMoveCamera>().enabled = true;
                Camera.transform.DOLocalMove(CameraInitPos.transform.localPosition, 0.5f, false);
                Camera.transform.DOLocalRotate(CameraInitPos.transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
                ColorPicker.SetActive(false);
                ReadData(playerSelection.current);
                ChangeClrCalliper = false;
                ConfirmationScreen.SetActive(false);
                BackBtn.SetActive(true);
            }
            else
            {
                NotEnough.SetActive(true);
                for (int i = 0; i < other.Length; i++)
                {
                    other[i].SetActive(false);
                    StartCoroutine(Active());
                }
            }
        }
    }

 

    /// <summary>
    /// Closes only the dialog. The mode flag stays set, so paint mode and the live preview carry
    /// on, and Back or another InstallPaint can follow.
    /// </summary>
    public void No()
    {
        ConfirmationScreen.SetActive(false);
    }

    /// <summary>
    /// Ends the not-enough notice after 1.5 seconds of scaled game time, hiding NotEnough and
    /// reactivating every object in other. Overlapping runs all set the same state, so the order in
    /// which they finish does not change the result.
    /// </summary>
    IEnumerator Active()
    {
        yield return new WaitForSeconds(1.5f);
        NotEnough.SetActive(false);
        for (int i = 0; i < other.Length; i++)
        {
            other[i].SetActive(true);
        }
    }
}
