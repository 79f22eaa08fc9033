/*
 * Runs a metal-finish customisation panel for the currently selected car. A selection method sets
 * one of three mode flags (FullBody, Hood, Roof) and opens the panel. ArrowUp and ArrowDown then
 * step Count through the car's WheelsWork MetalTextures and preview that texture on materials
 * whose names contain _Body, _Hood or _Roof. Install shows a confirmation with the price. Yes
 * charges coins, records Count in SaveData through WriteData, saves, closes the panel and repaints
 * from stored data through ReadData, which BackBtn also uses to undo an unbought preview. Every
 * branching method tests the flags in the order FullBody, Hood, Roof and acts only on the first
 * one set.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class MetalWork : MonoBehaviour
{
    /// <summary>
    /// Supplies Players and current; current picks both the car whose renderers are repainted and
    /// the CarData entry a purchase is written to.
    /// </summary>
    public GSF_PlayerSelection playerSelection;
    /// <summary>
    /// Each arrow step shifts this layout 99 local units on Y, in the same direction Count moves,
    /// so its offset keeps step with Count.
    /// </summary>
    public Transform LayOut;
    /// <summary>
    /// Index into MetalTextures, kept within 0 to 7 by the arrow methods. Nothing here resets it
    /// when a mode is entered or left, so a new mode starts from the last position.
    /// </summary>
    int Count;
    /// <summary>
    /// Tint written to every previewed or stored metal material, in place of the saved paint colour
    /// used when no metal is stored.
    /// </summary>
    public Color startClr;

    /// <summary>
    /// Child 0 of this panel slides between BgPos and BgBackPos, and child 1 is shown only while a
    /// mode is open; every open and close relies on that child order.
    /// </summary>
    public GameObject MetalPlatnig;
    public GameObject BgPos;
    public GameObject BgBackPos;

    /// <summary>
    /// Mode flags set by the selection methods and cleared by BackBtn or a purchase. Because
    /// FullBody is tested first everywhere, a set FullBody hides Hood and Roof.
    /// </summary>
    public bool FullBody;
    public bool Hood;
    public bool Roof;

    // not enough screen variables
    public GameObject NotEnough;
    /// <summary>
    /// Hidden while NotEnough is shown, then re-enabled by Active after 1.5 seconds.
    /// </summary>
    public GameObject[] other;

    public Text CostText;
    public GameObject ConfirmationScreen;
    public Text PriceText;
    public Text BankTxt;

    /// <summary>
    /// Coin prices shown on CostText and PriceText and deducted by Yes.
    /// </summary>
    public int MetalFullBodyPrice;
    public int MetalHoodPrice;
    public int MetalRoofPrice;

    public GameObject BackBtnObj;
    /// <summary>
    /// PremiumBtn is shown to non-premium players; premium players get CostBtn and ApplyBtn
    /// instead. BackBtnObj is re-enabled after a purchase.
    /// </summary>
    public GameObject PremiumBtn;
    public GameObject CostBtn;
    public GameObject ApplyBtn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // the screen modifications ----------------------------------------------------
    public void FullBodyMetal()
    {
        // Non-premium players only get PremiumBtn turned on, and CostBtn and ApplyBtn are left as
        // they were. Premium players get PremiumBtn hidden and the cost and apply buttons shown.
        if (!SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(true);
        }
        else if (SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(false);
            CostBtn.SetActive(true);
            ApplyBtn.SetActive(true);
        }

        // Slides child 0 to BgPos over 0.5 seconds with DOTween. The flag is set at once, so the
        // arrows already work while the tween runs.
        MetalPlatnig.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f);
        FullBody = true;

        MetalPlatnig.transform.GetChild(1).gameObject.SetActive(true);

        // The same price reappears on the confirmation screen when Install runs.
        CostText.text = MetalFullBodyPrice.ToString();
    }

    /// <summary>
    /// Same flow as FullBodyMetal for Hood mode; the other methods act on Hood only while FullBody
    /// is false.
    /// </summary>
    public void HoodMetal()
    {
        if (!SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(true);
        }
        else if (SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(false);
            CostBtn.SetActive(true);
            ApplyBtn.SetActive(true);
        }

        MetalPlatnig.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f);

        Hood = true;

        MetalPlatnig.transform.GetChild(1).gameObject.SetActive(true);
        CostText.text = MetalHoodPrice.ToString();
    }

    /// <summary>
    /// Same flow as FullBodyMetal for Roof mode; the other methods act on Roof only while FullBody
    /// and Hood are both false.
    /// </summary>
    public void RoofMetal()
    {
        if (!SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(true);
        }
        else if (SaveData.Instance.Premium)
        {
            PremiumBtn.SetActive(false);
            CostBtn.SetActive(true);
            ApplyBtn.SetActive(true);
        }

        MetalPlatnig.transform.GetChild(0).DOLocalMove(BgPos.transform.localPosition, 0.5f);
        Roof = true;
        MetalPlatnig.transform.GetChild(1).gameObject.SetActive(true);
        CostText.text = MetalRoofPrice.ToString();
    }
    // -------------------------------------------------------------------------------------

    // arrows are dynamic using count variable--------------------------------------------
    public void ArrowUp()
    {
        // Count stops at 7, so MetalTextures needs at least 8 entries. Count is raised before the
        // lookup: from 0, the first press shows MetalTextures[1].
        if (Count != 7)
        {
            List<MeshRenderer> MeshRenderers = new List<MeshRenderer>();
            // Fills a fresh list with the active MeshRenderers under the current car, children
            // included, on every press.
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(MeshRenderers);
            // Full body mode previews every material tagged _Body, _Hood or _Roof, while hood and
            // roof modes touch only their own tag. Tags are matched as substrings of the material
            // name.
            if (FullBody)
            {
                Count++;
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    // Renderer.materials returns this renderer's own material instances, so the
                    // edits below change only this car and not the shared material assets.
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Body"))
                        {
                            // Sets three values: _MainTex becomes the Count-th metal texture,
                            // _Metallic becomes 1 and the colour becomes startClr. ReadData's
                            // no-metal branch sets the same three back to the plain look.
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                        if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                        if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }

            }
            else if (Hood)
            {
                Count++;
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }
            }
            else if (Roof)
            {
                Count++;
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }
            }

            // DOComplete finishes any running layout tween first, so the new target is taken from
            // a settled position. Without it, a quick second press would start from a mid-tween y
            // and the offset would stop matching 99 per step.
            LayOut.transform.DOComplete();
            // The layout moves whenever Count is below 7, even if no mode flag is set and Count
            // was left unchanged.
            LayOut.transform.DOLocalMoveY(LayOut.transform.localPosition.y + 99, 0.5f);
        }
    }

    public void ArrowDown()
    {
        // Count stops at 0. It is lowered before the lookup: from 3, one press shows
        // MetalTextures[2].
        if (Count != 0)
        {
            List<MeshRenderer> MeshRenderers = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(MeshRenderers);
            // The part selection is the same as in ArrowUp, only in the opposite direction.
            if (FullBody)
            {
                Count--;
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Body"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                        if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                        if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }

            }
            else if (Hood)
            {
                Count--;
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }
            }
            else if (Roof)
            {
                Count--;
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[Count]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }
            }

            LayOut.transform.DOComplete();
            // Moves the layout down 99 units, mirroring ArrowUp.
            LayOut.transform.DOLocalMoveY(LayOut.transform.localPosition.y - 99, 0.5f);
        }
    }

    // -------------------------------------------------------------------

    // the opration is working in here

    public void Install()
    {
        // Only opens the confirmation with the active mode's price and the current Coins balance;
        // nothing is charged until Yes. With no mode flag set, nothing happens.
        if (FullBody)
        {
            ConfirmationScreen.SetActive(true);
            PriceText.text = MetalFullBodyPrice.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
        else if (Hood)
        {
            ConfirmationScreen.SetActive(true);
            PriceText.text = MetalHoodPrice.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
        else if (Roof)
        {
            ConfirmationScreen.SetActive(true);
            PriceText.text = MetalRoofPrice.ToString();
            BankTxt.text = SaveData.Instance.Coins.ToString();
        }
    }

    /// <summary>
    /// Stores Count as the chosen texture index for the active mode and sets that mode's bought
    /// flag. The index goes to CarData[index] and the flag to CarData[playerSelection.current]; Yes
    /// passes playerSelection.current, so both land on one entry. Nothing is written when no mode
    /// is set.
    /// </summary>
    public void WriteData(int index)
    {
        if (FullBody)
        {
            SaveData.Instance.CarData[index].MetalFullBody = Count;
            SaveData.Instance.CarData[playerSelection.current].MetalBoolFullBody = true;
        }
        else if (Hood)
        {
            SaveData.Instance.CarData[index].MetalHood = Count;
            SaveData.Instance.CarData[playerSelection.current].MetalBoolHood = true;
        }
        else if (Roof)
        {
            SaveData.Instance.CarData[index].MetalRoof = Count;
            SaveData.Instance.CarData[playerSelection.current].MetalBoolRoof = true;
        }
    }
    // here open main screen

    public void BackBtn()
    {
        // Closes the panel without buying and calls ReadData while the flag is still set, because
        // ReadData uses the same flag to choose which parts to repaint. With the flag already
        // cleared and any metal stored, ReadData would skip this part and the unbought preview
        // would stay.
        if (FullBody)
        {
            MetalPlatnig.transform.GetChild(1).gameObject.SetActive(false);
            MetalPlatnig.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f);
            ReadData(playerSelection.current);
            FullBody = false;
        }
        else if (Hood)
        {
            MetalPlatnig.transform.GetChild(1).gameObject.SetActive(false);
            MetalPlatnig.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f);
            ReadData(playerSelection.current);
            Hood = false;
        }
        else if (Roof)
        {
            MetalPlatnig.transform.GetChild(1).gameObject.SetActive(false);
            MetalPlatnig.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f);
            ReadData(playerSelection.current);
            Roof = false;
        }
    }

    // reading data
    public void ReadData(int index)
    {
        // If any metal part is stored for this car, the stored index is reapplied for the active
        // mode only. Otherwise every tagged material gets the plain look back. Example:
        // MetalBoolHood is true, Hood mode is active and MetalHood is 4, so the hood materials get
        // MetalTextures[4].
        if (SaveData.Instance.CarData[index].MetalBoolFullBody || SaveData.Instance.CarData[index].MetalBoolHood || SaveData.Instance.CarData[index].MetalBoolRoof)
        {
            List<MeshRenderer> MeshRenderers = new List<MeshRenderer>();
            // Renderers come from playerSelection.current, while the textures and saved values
            // come from index; every call here passes current, so the two match.
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(MeshRenderers);
            // With metal stored but no mode flag set, no branch runs and the materials keep their
            // present look.
            if (FullBody)
            {

                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Body"))
                        {
                            // Full body mode reads MetalFullBody for all three tags, so the hood
                            // and roof show the full-body choice too.
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                        if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                        if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalFullBody]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }

            }
            else if (Hood)
            {
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalHood]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }
            }
            else if (Roof)
            {
                for (int i = 0; i < MeshRenderers.Count; i++)
                {
                    for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                    {
                        if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                        {
                            MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MetalTextures[SaveData.Instance.CarData[index].MetalRoof]);
                            MeshRenderers[i].materials[J].SetFloat("_Metallic", 1);
                            MeshRenderers[i].materials[J].color = startClr;
                        }
                    }
                }
            }
        }
        else
        {
            // No metal is stored for any part, so the plain look is restored whatever the mode
            // flags say.
            List<MeshRenderer> MeshRenderers = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(MeshRenderers);

            for (int i = 0; i < MeshRenderers.Count; i++)
            {
                for (int J = 0; J < MeshRenderers[i].materials.Length; J++)
                {
                    if (MeshRenderers[i].materials[J].name.Contains("_Body"))
                    {
                        // Puts back WheelsWork's MainTexture, _Metallic 0 and the saved paint
                        // colour; each tag uses its own CarData colour field (FullBody, Hood or
                        // Roof).
                        MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MainTexture);
                        MeshRenderers[i].materials[J].SetFloat("_Metallic", 0);
                        MeshRenderers[i].materials[J].color = SaveData.Instance.CarData[index].FullBody;
                    }
                    if (MeshRenderers[i].materials[J].name.Contains("_Hood"))
                    {
                        MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MainTexture);
                        MeshRenderers[i].materials[J].SetFloat("_Metallic", 0);
                        MeshRenderers[i].materials[J].color = SaveData.Instance.CarData[index].Hood;
                    }
                    if (MeshRenderers[i].materials[J].name.Contains("_Roof"))
                    {
                        MeshRenderers[i].materials[J].SetTexture("_MainTex", playerSelection.Players[index].PlayerObject.transform.GetComponent<WheelsWork>().MainTexture);
                        MeshRenderers[i].materials[J].SetFloat("_Metallic", 0);
                        MeshRenderers[i].materials[J].color = SaveData.Instance.CarData[index].Roof;
                    }
                }
            }

        }
    }

    // if bank is full
    public void Yes()
    {
        // Charges the active mode's price only when Coins cover it; an equal balance is enough, so
        // 500 coins buys a price of 500 and leaves 0. WriteData must run before ReadData, so
        // ReadData sees the new bought flag and index.
        if (FullBody)
        {
            if (SaveData.Instance.Coins >= MetalFullBodyPrice)
            {
                SaveData.Instance.Coins -= MetalFullBodyPrice;
                WriteData(playerSelection.current);
                // Runs after both the deduction and WriteData, so the save call follows both
                // changes.
                GSF_SaveLoad.SaveProgress();
                MetalPlatnig.transform.GetChild(1).gameObject.SetActive(false);
                MetalPlatnig.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f);
                ReadData(playerSelection.current);
                FullBody = false;
                ReadData(playerSelection.current);
                FullBody = false;

                // The confirmation closes and the back button returns only after a successful
                // purchase.
                ConfirmationScreen.SetActive(false);
                BackBtnObj.SetActive(true);
            }
            else
            {
                // Not enough coins: shows NotEnough and hides everything in other, which Active
                // brings back after 1.5 seconds. The confirmation stays open and the mode flag
                // stays set, so the player can still press No or back.
                NotEnough.SetActive(true);
                for (int i = 0; i < other.Length; i++)
                {
                    other[i].SetActive(false);
                    StartCoroutine(Active());
                }
            }
        }
        else if (Hood)
        {
            // Same purchase flow as the full body branch, priced with MetalHoodPrice.
            if (SaveData.Instance.Coins >= MetalHoodPrice)
            {
                SaveData.Instance.Coins -= MetalHoodPrice;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                MetalPlatnig.transform.GetChild(1).gameObject.SetActive(false);
                MetalPlatnig.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f);
                ReadData(playerSelection.current);
                Hood = false;

                ConfirmationScreen.SetActive(false);
                BackBtnObj.SetActive(true);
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
        else if (Roof)
        {
            // Same purchase flow as the full body branch, priced with MetalRoofPrice.
            if (SaveData.Instance.Coins >= MetalRoofPrice)
            {
                SaveData.Instance.Coins -= MetalRoofPrice;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                MetalPlatnig.transform.GetChild(1).gameObject.SetActive(false);
                MetalPlatnig.transform.GetChild(0).DOLocalMove(BgBackPos.transform.localPosition, 0.5f);
                ReadData(playerSelection.current);
                Roof = false;


                ConfirmationScreen.SetActive(false);
                BackBtnObj.SetActive(true);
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
    /// Closes only the confirmation. The mode flag, Count and the preview all stay, so the player
    /// can keep browsing or press back to undo.
    /// </summary>
    public void No()
    {
        ConfirmationScreen.SetActive(false);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the objects stay hidden until
    /// time runs again.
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
