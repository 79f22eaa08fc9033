/*
 * Lets the player preview and buy a texture ("vinyl") for the current car from one of three sets,
 * tinted with a colour picker. PlainVinyl, ClrfulVinyl or Camaflog opens a set. Each raises a mode
 * flag, tweens the camera and panels into place and shows the set's first texture on every
 * material whose name contains "_vinyl". ArrowUp and ArrowDown step a shared count through the
 * set, while Update copies the picker colour onto those materials each frame. Install opens a
 * price confirmation, and Yes charges coins, stores the choice through WriteData, saves and closes
 * the screen; BackBtn leaves without buying. Both exits end with ReadData repainting the car from
 * the saved record, so any unsaved preview is discarded.
 */
using Assets.Elenesski.Camera.Utilities;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so its three texture arrays can be filled in the Unity inspector wherever this type
/// is used as a field.
/// </summary>
[System.Serializable]
public class Vinyls
{
    public Texture[] Simple, Colorful, Camaflog;
}
/// <summary>
/// All editing state lives in the three mode flags, count and the picked colour. Each method looks
/// up the car's renderers from playerSelection again on every call instead of caching them, so it
/// always works on whichever car is current at that moment.
/// </summary>
public class VinylScreenWork : MonoBehaviour
{
    /// <summary>
    /// VinylScreen's child 0 is the panel slid between BgTo and BgFrom, and its child 2 is hidden
    /// after a purchase. Cameraa carries a GenericMoveCamera that is switched off while a mode is
    /// open and switched back on when the mode closes.
    /// </summary>
    public GameObject VinylScreen, Cameraa;
    public GSF_PlayerSelection playerSelection;
    /// <summary>
    /// cameraPos is the close-up pose tweened to when a mode opens, and InitCameraPos is the pose
    /// restored when it closes. Only local position and local rotation are copied from them.
    /// </summary>
    public GameObject cameraPos, InitCameraPos;
    public GameObject BgTo, BgFrom;
    /// <summary>
    /// Mode flags. The enter methods set one and the exit paths clear one. Update tests any of
    /// them, while the arrows, BackBtn, WriteData, Install and Yes test them in the order Simple,
    /// Colorful, Camaflog and act on the first true one.
    /// </summary>
    public bool SimpleVinyl, ColorfulVinyl, CamaflogVinyl;

    /// <summary>
    /// Toggled at the ends of the range. ArrowUpp is hidden when a press finds count at 7, and
    /// ArrowDownn when a press finds it at 0. Each is shown again by a successful press of the
    /// other.
    /// </summary>
    public GameObject ArrowUpp, ArrowDownn;
    /// <summary>
    /// Scrolling list that moves 99 units on its local Y axis for each step of count.
    /// </summary>
    public Transform SimpleLayout;

    /// <summary>
    /// Index of the previewed texture in the active set, kept between 0 and 7 by the arrows. It
    /// also counts how many 99-unit steps SimpleLayout has been scrolled up, and WriteData stores
    /// it as the saved texture index.
    /// </summary>
    int count;
    /// <summary>
    /// tempClr is scratch space for alpha edits. pickedClr holds the picker colour from the last
    /// frame, and WriteData saves that value as the tint.
    /// </summary>
    Color tempClr, pickedClr;

    /// <summary>
    /// ColorPicker must carry a ColorPickerTriangle. It is placed at ColorPickerPos's local pose
    /// and shown when a mode opens, and hidden when the mode closes.
    /// </summary>
    public GameObject ColorPicker, ColorPickerPos;
	/// <summary>
	/// Colour the picker is reset to each time a mode opens, so the live tint in Update starts from
	/// it.
	/// </summary>
	public Color StartClr;
    /// <summary>
    /// NotEnough is shown when coins fall short, while every object in other is hidden; Active
    /// swaps them back after 1.5 seconds.
    /// </summary>
    public GameObject NotEnough;
    public GameObject[] other;
    /// <summary>
    /// CostText shows the set's price when a mode opens. PriceText and BankTxt show the price and
    /// the coin balance on the confirmation screen.
    /// </summary>
    public Text CostText;
    public GameObject ConfirmationScreen;
    public Text PriceText, BankTxt;
    
	/// <summary>
	/// Coin price of each set; Yes charges the one that belongs to the open mode.
	/// </summary>
	public int VinylSimplePrice, VinylClrPrice, CamaflogPrice;
	/// <summary>
	/// For non-premium players only PremiumBtn is activated. Premium players get CostBtn and
	/// ApplyBtn, with PremiumBtn hidden. BackBtnObj is reactivated after a purchase.
	/// </summary>
	public GameObject BackBtnObj,PremiumBtn,CostBtn,ApplyBtn;

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Live tint preview: while a mode is open, each frame every "_vinyl" material takes the
        // picker colour but keeps its own alpha, so the opacity set on entry survives the tint.
        // pickedClr ends up holding the alpha of the last matching material.
        if (SimpleVinyl || ColorfulVinyl || CamaflogVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            // Collects MeshRenderers on the car object and its active children, the root included.
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                // Renderer.materials hands back this renderer's own material instances, so the
                // edits change only this car and not the shared material asset.
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    // Contains rather than equality still finds the material after Unity appends "
                    // (Instance)" to the name of an instanced copy.
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        pickedClr = ColorPicker.GetComponent<ColorPickerTriangle>().TheColor;
                        pickedClr.a = meshList[i].materials[j].color.a;
                        meshList[i].materials[j].color = pickedClr;
                    }
                }
            }
        }
    }
	/// <summary>
	/// Opens the Simple set. It sets up the buttons for the player's premium state, scrolls the
	/// list back, tweens the camera and panel, shows the picker, raises SimpleVinyl and applies
	/// texture 0 with a visible alpha.
	/// </summary>
	public void PlainVinyl()
	{
		// Only PremiumBtn is touched for non-premium players; CostBtn and ApplyBtn keep whatever
		// state they already had.
		if (SaveData.Instance.Premium == false) {
			PremiumBtn.SetActive (true);
		} else if (SaveData.Instance.Premium == true) {
			PremiumBtn.SetActive (false);
			CostBtn.SetActive (true);
			ApplyBtn.SetActive (true);
		}
        // Browsing starts from the first texture, and the list moves back to its first row, so the
        // arrow limits of 0 and 7 apply from here.
        SimpleLayout.transform.DOComplete();
        // DOComplete has already settled any running scroll, so the offset is taken from the final
        // position. With count 3, for example, the list drops 3 × 99 = 297 units.
        SimpleLayout.transform.DOLocalMoveY(SimpleLayout.transform.localPosition.y - count * 99f, 0.5f);
        count = 0;
        VinylScreen.transform.GetChild(0).DOLocalMove(BgTo.transform.localPosition, 0.5f);
        // Camera control goes back to GenericMoveCamera only in the exit paths of BackBtn and Yes.
        Cameraa.GetComponent<GenericMoveCamera>().enabled = false;
        Cameraa.transform.DOLocalMove(cameraPos.transform.localPosition, 0.5f);
        Cameraa.transform.DOLocalRotate(cameraPos.transform.localRotation.eulerAngles, 0.5f);
        // The picker's pose is copied at once, not tweened like the camera.
        ColorPicker.transform.localPosition = ColorPickerPos.transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerPos.transform.localRotation;
        ColorPicker.SetActive(true);
        // Once this flag is set, Update starts tinting the vinyl from the next frame.
        SimpleVinyl = true;
        List<MeshRenderer> meshList = new List<MeshRenderer>();
        playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

        for (int i = 0; i < meshList.Count; i++)
        {
            for (int j = 0; j < meshList[i].materials.Length; j++)
            {
                if(meshList[i].materials[j].name.Contains("_vinyl"))
                {
                    // VinylWork is read from the car object itself, not a child. count is 0 here,
                    // so the first texture of the set is shown.
                    meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Simple[count]);
                    tempClr = meshList[i].materials[j].color;
                    // Alpha is raised to 255 so a vinyl that ReadData hid with alpha 0 shows again
                    // during the preview. Update then keeps this alpha when it tints.
                    tempClr.a = 255;
                    meshList[i].materials[j].color = tempClr;
                }
            }
        }
		CostText.text = VinylSimplePrice.ToString ();
        ArrowUpp.SetActive(true);
        // Resetting the picker makes the preview start from StartClr rather than from the saved
        // colour or the last choice.
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(StartClr);
    }

    /// <summary>
    /// Same steps as PlainVinyl, for the Colorful set: it raises ColorfulVinyl and shows
    /// VinylClrPrice.
    /// </summary>
    public void ClrfulVinyl()
	{
		if (SaveData.Instance.Premium == false) {
			PremiumBtn.SetActive (true);
		} else if (SaveData.Instance.Premium == true) {
			PremiumBtn.SetActive (false);
			CostBtn.SetActive (true);
			ApplyBtn.SetActive (true);
		}
        SimpleLayout.transform.DOComplete();
        // Same scroll-back as in PlainVinyl. With count 5, for example, the list moves down 495
        // units before count returns to 0.
        SimpleLayout.transform.DOLocalMoveY(SimpleLayout.transform.localPosition.y - count * 99f, 0.5f);
        count = 0;
        VinylScreen.transform.GetChild(0).DOLocalMove(BgTo.transform.localPosition, 0.5f);
        Cameraa.GetComponent<GenericMoveCamera>().enabled = false;
        Cameraa.transform.DOLocalMove(cameraPos.transform.localPosition, 0.5f);
        Cameraa.transform.DOLocalRotate(cameraPos.transform.localRotation.eulerAngles, 0.5f);
        ColorPicker.transform.localPosition = ColorPickerPos.transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerPos.transform.localRotation;
        ColorPicker.SetActive(true);
        ColorfulVinyl = true;
        List<MeshRenderer> meshList = new List<MeshRenderer>();
        playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

        for (int i = 0; i < meshList.Count; i++)
        {
            for (int j = 0; j < meshList[i].materials.Length; j++)
            {
                if (meshList[i].materials[j].name.Contains("_vinyl"))
                {
                    meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Colorful[count]);
                    tempClr = meshList[i].materials[j].color;
                    tempClr.a = 255;
                    meshList[i].materials[j].color = tempClr;
                }
            }
        }
		CostText.text = VinylClrPrice.ToString ();
        ArrowUpp.SetActive(true);
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(StartClr);

    }
    /// <summary>
    /// Same steps as PlainVinyl, for the Camaflog set: it raises CamaflogVinyl and shows
    /// CamaflogPrice.
    /// </summary>
    public void Camaflog()
	{
		if (SaveData.Instance.Premium == false) {
			PremiumBtn.SetActive (true);
		} else if (SaveData.Instance.Premium == true) {
			PremiumBtn.SetActive (false);
			CostBtn.SetActive (true);
			ApplyBtn.SetActive (true);
		}
        SimpleLayout.transform.DOComplete();
        // The list scrolls back by count × 99 before count is reset, so the first row lines up
        // with texture 0.
        SimpleLayout.transform.DOLocalMoveY(SimpleLayout.transform.localPosition.y - count * 99f, 0.5f);
        count = 0;
        VinylScreen.transform.GetChild(0).DOLocalMove(BgTo.transform.localPosition, 0.5f);
        Cameraa.GetComponent<GenericMoveCamera>().enabled = false;
        Cameraa.transform.DOLocalMove(cameraPos.transform.localPosition, 0.5f);
        Cameraa.transform.DOLocalRotate(cameraPos.transform.localRotation.eulerAngles, 0.5f);
        ColorPicker.transform.localPosition = ColorPickerPos.transform.localPosition;
        ColorPicker.transform.localRotation = ColorPickerPos.transform.localRotation;
        ColorPicker.SetActive(true);
        CamaflogVinyl = true;
        List<MeshRenderer> meshList = new List<MeshRenderer>();
        playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

        for (int i = 0; i < meshList.Count; i++)
        {
            for (int j = 0; j < meshList[i].materials.Length; j++)
            {
                if (meshList[i].materials[j].name.Contains("_vinyl"))
                {
                    meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Camaflog[count]);
                    tempClr = meshList[i].materials[j].color;
                    tempClr.a = 255;
                    meshList[i].materials[j].color = tempClr;
                }
            }
        }
		CostText.text = CamaflogPrice.ToString ();
        ArrowUpp.SetActive(true);
        ColorPicker.GetComponent<ColorPickerTriangle>().SetNewColor(StartClr);
    }

    /// <summary>
    /// Steps forward one texture, and the limit is checked before the step. From count 6 a press
    /// moves to 7 and shows texture 7. The next press finds 7, changes nothing and only hides
    /// ArrowUpp.
    /// </summary>
    public void ArrowUp()
    {
        if (count != 7)
        {
            // Any step away from 0 makes a step back possible, so the down arrow is shown.
            ArrowDownn.SetActive(true);
            if (SimpleVinyl)
            {
                List<MeshRenderer> meshList = new List<MeshRenderer>();
                playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                // count is raised before the texture lookup, so the newly selected texture is the
                // one shown.
                count++;
                for (int i = 0; i < meshList.Count; i++)
                {
                    for (int j = 0; j < meshList[i].materials.Length; j++)
                    {
                        if (meshList[i].materials[j].name.Contains("_vinyl"))
                        {
                            meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Simple[count]);
                            tempClr = meshList[i].materials[j].color;
                            tempClr.a = 255;
                            meshList[i].materials[j].color = tempClr;
                        }
                    }
                }
            }
            else if (ColorfulVinyl)
            {
                List<MeshRenderer> meshList = new List<MeshRenderer>();
                playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                count++;
                for (int i = 0; i < meshList.Count; i++)
                {
                    for (int j = 0; j < meshList[i].materials.Length; j++)
                    {
                        if (meshList[i].materials[j].name.Contains("_vinyl"))
                        {
                            meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Colorful[count]);
                            tempClr = meshList[i].materials[j].color;
                            tempClr.a = 255;
                            meshList[i].materials[j].color = tempClr;
                        }
                    }
                }
            }
            else if (CamaflogVinyl)
            {
                List<MeshRenderer> meshList = new List<MeshRenderer>();
                playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                count++;
                for (int i = 0; i < meshList.Count; i++)
                {
                    for (int j = 0; j < meshList[i].materials.Length; j++)
                    {
                        if (meshList[i].materials[j].name.Contains("_vinyl"))
                        {
                            meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Camaflog[count]);
                            tempClr = meshList[i].materials[j].color;
                            tempClr.a = 255;
                            meshList[i].materials[j].color = tempClr;
                        }
                    }
                }
            }
            // DOComplete finishes the running scroll first, so quick presses each move exactly 99
            // units from a settled position instead of from a value caught mid-tween.
            SimpleLayout.transform.DOComplete();
            SimpleLayout.transform.DOLocalMoveY((SimpleLayout.transform.localPosition.y + 99f), 0.5f);
        }
        else
        {
            ArrowUpp.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of ArrowUp. From count 1 a press moves to 0 and shows texture 0; a further press only
    /// hides ArrowDownn.
    /// </summary>
    public void ArrowDown()
    {
        if (count != 0)
        {
            ArrowUpp.SetActive(true);
            if (SimpleVinyl)
            {
                List<MeshRenderer> meshList = new List<MeshRenderer>();
                playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                // count is lowered before the lookup, so the texture shown matches the new index.
                count--;
                for (int i = 0; i < meshList.Count; i++)
                {
                    for (int j = 0; j < meshList[i].materials.Length; j++)
                    {
                        if (meshList[i].materials[j].name.Contains("_vinyl"))
                        {
                            meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Simple[count]);
                            tempClr = meshList[i].materials[j].color;
                            tempClr.a = 255;
                            meshList[i].materials[j].color = tempClr;
                        }
                    }
                }
            }
            else if (ColorfulVinyl)
            {
                List<MeshRenderer> meshList = new List<MeshRenderer>();
                playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                count--;
                for (int i = 0; i < meshList.Count; i++)
                {
                    for (int j = 0; j < meshList[i].materials.Length; j++)
                    {
                        if (meshList[i].materials[j].name.Contains("_vinyl"))
                        {
                            meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Colorful[count]);
                            tempClr = meshList[i].materials[j].color;
                            tempClr.a = 255;
                            meshList[i].materials[j].color = tempClr;
                        }
                    }
                }
            }
            else if (CamaflogVinyl)
            {
                List<MeshRenderer> meshList = new List<MeshRenderer>();
                playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);
                count--;
                for (int i = 0; i < meshList.Count; i++)
                {
                    for (int j = 0; j < meshList[i].materials.Length; j++)
                    {
                        if (meshList[i].materials[j].name.Contains("_vinyl"))
                        {
                            meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Camaflog[count]);
                            tempClr = meshList[i].materials[j].color;
                            tempClr.a = 255;
                            meshList[i].materials[j].color = tempClr;
                        }
                    }
                }
            }
            // The running scroll is settled first, so each press moves exactly 99 units down.
            SimpleLayout.transform.DOComplete();
            SimpleLayout.transform.DOLocalMoveY((SimpleLayout.transform.localPosition.y - 99f), 0.5f);
        }
        else
        {
            ArrowDownn.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves the open mode without buying. It reverses the entry tweens, gives camera control
    /// back, hides the picker and repaints the car from the saved record, which discards the
    /// preview texture and tint. Only the first true flag, in the order Simple, Colorful, Camaflog,
    /// is cleared.
    /// </summary>
    public void BackBtn()
    {
        if (SimpleVinyl)
        {
            VinylScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
            Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
            Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
            Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
            ColorPicker.SetActive(false);
            // The flag is cleared after ReadData. Update runs on later frames, not inside this
            // call, so from the next frame it stops overwriting the restored colour.
            ReadData(playerSelection.current);
            SimpleVinyl = false;
        }
        else if (ColorfulVinyl)
        {
            VinylScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
            Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
            Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
            Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
            ColorPicker.SetActive(false);
            ReadData(playerSelection.current);
            ColorfulVinyl = false;
        }
        else if (CamaflogVinyl)
        {
            VinylScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
            Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
            Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
            Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
            ColorPicker.SetActive(false);
            ReadData(playerSelection.current);
            CamaflogVinyl = false;
        }
    }

    /// <summary>
    /// Repaints the current car from SaveData.CarData[index], testing the saved flags in the order
    /// Simple, Colorful, Camaflog. The first true flag supplies the colour and the texture at its
    /// saved index. With none set, the vinyl is hidden. The record is picked by index, but
    /// renderers always come from playerSelection.current, and callers here pass current.
    /// </summary>
    public void ReadData(int index)
    {
        if (SaveData.Instance.CarData[index].SimpleVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        // The colour is assigned whole, alpha included, unlike Update, which keeps
                        // the material's existing alpha.
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].SimpleVinylColor;

                        meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Simple[SaveData.Instance.CarData[index].SimpleIndex]);
                    }
                }
            }
        }
        else if (SaveData.Instance.CarData[index].ColorfullVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].ColorfulVinylColor;

                        meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Colorful[SaveData.Instance.CarData[index].ColorfulIndex]);
                    }
                }
            }
        }
        else if (SaveData.Instance.CarData[index].CamaflogVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        meshList[i].materials[j].color = SaveData.Instance.CarData[index].CamaflogVinylColor;

                        meshList[i].materials[j].SetTexture("_MainTex", playerSelection.Players[playerSelection.current].PlayerObject.GetComponent<VinylWork>().CarVinyls.Camaflog[SaveData.Instance.CarData[index].CamaflogIndex]);
                    }
                }
            }
        }
        else
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        tempClr = meshList[i].materials[j].color;
                        // Alpha 0 together with a null texture hides the vinyl layer. Opening a
                        // mode brings it back by raising alpha.
                        tempClr.a = 0;
                        meshList[i].materials[j].color = tempClr;
                        meshList[i].materials[j].SetTexture("_MainTex", null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the previewed choice in SaveData.CarData[index] without writing to disk; Yes calls
    /// SaveProgress afterwards. It saves pickedClr and count as the texture index, marks the active
    /// set and clears the other two flags, so ReadData's ordered checks find only this one.
    /// </summary>
    public void WriteData(int index)
    {
        if (SimpleVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    // The record is written only when the car has at least one "_vinyl" material.
                    // With several, the same values are written again for each, which changes
                    // nothing.
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        SaveData.Instance.CarData[index].SimpleVinylColor = pickedClr;
                        SaveData.Instance.CarData[index].SimpleIndex = count;
                        SaveData.Instance.CarData[index].SimpleVinyl = true;
                        SaveData.Instance.CarData[index].ColorfullVinyl = false;
                        SaveData.Instance.CarData[index].CamaflogVinyl = false;
                    }
                }
            }
        }
        else if (ColorfulVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        SaveData.Instance.CarData[index].ColorfulVinylColor = pickedClr;
                        SaveData.Instance.CarData[index].ColorfulIndex = count;
                        SaveData.Instance.CarData[index].ColorfullVinyl = true;
                        SaveData.Instance.CarData[index].CamaflogVinyl = false;
                        SaveData.Instance.CarData[index].SimpleVinyl = false;
                    }
                }
            }
        }
        else if (CamaflogVinyl)
        {
            List<MeshRenderer> meshList = new List<MeshRenderer>();
            playerSelection.Players[playerSelection.current].PlayerObject.GetComponentsInChildren<MeshRenderer>(meshList);

            for (int i = 0; i < meshList.Count; i++)
            {
                for (int j = 0; j < meshList[i].materials.Length; j++)
                {
                    if (meshList[i].materials[j].name.Contains("_vinyl"))
                    {
                        SaveData.Instance.CarData[index].CamaflogVinylColor = pickedClr;
                        SaveData.Instance.CarData[index].CamaflogIndex = count;
                        SaveData.Instance.CarData[index].CamaflogVinyl = true;
                        SaveData.Instance.CarData[index].SimpleVinyl = false;
                        SaveData.Instance.CarData[index].ColorfullVinyl = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the confirmation for the open mode with its price and the current coin balance;
    /// nothing is charged until Yes. With no mode open it does nothing.
    /// </summary>
    public void Install()
    {
        if (SimpleVinyl)
        {
            ConfirmationScreen.SetActive(true);
            PriceText.text = VinylSimplePrice.ToString ();
			BankTxt.text = SaveData.Instance.Coins.ToString ();
        }
        else if (ColorfulVinyl)
        {
            ConfirmationScreen.SetActive(true);
            PriceText.text = VinylClrPrice.ToString();
			BankTxt.text = SaveData.Instance.Coins.ToString ();
        }
        else if (CamaflogVinyl)
        {
            ConfirmationScreen.SetActive(true);
            PriceText.text = CamaflogPrice.ToString();
			BankTxt.text = SaveData.Instance.Coins.ToString ();
        }
    }

    /// <summary>
    /// Buys the previewed vinyl when coins are at least the price, so equal amounts pass. With 500
    /// coins and a price of 300, the balance becomes 200, the choice is written and saved, and the
    /// screen closes as in BackBtn. With 250 coins the purchase is refused and NotEnough is shown.
    /// </summary>
    public void Yes()
    {
        if (SimpleVinyl)
        {
			if (SaveData.Instance.Coins >= VinylSimplePrice)
			{
			// Coins are taken before WriteData and SaveProgress, so the saved progress holds both
			// the lower balance and the new vinyl.
			SaveData.Instance.Coins -= VinylSimplePrice;
				WriteData(playerSelection.current);
				GSF_SaveLoad.SaveProgress();
				VinylScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
				Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
				Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
				Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
				ColorPicker.SetActive(false);
				// ReadData after WriteData reapplies the record just saved, so the car keeps the
				// bought look once the preview stops.
				ReadData(playerSelection.current);
				SimpleVinyl = false;
				ConfirmationScreen.SetActive(false);
				// After a purchase the confirmation is closed, BackBtnObj is shown again and
				// VinylScreen's child 2 is hidden.
				BackBtnObj.SetActive(true);
				VinylScreen.transform.GetChild(2).gameObject.SetActive(false);
			}
			else 
                {
                    NotEnough.SetActive(true); 
                    // Active is started inside the loop, once per element of other. Each run waits
                    // 1.5 seconds, then hides NotEnough and reactivates every element. When other
                    // is empty no run starts and NotEnough stays visible.
                    for (int i = 0; i < other.Length; i++)
                    {
						other[i].SetActive (false);
						StartCoroutine (Active ());
				}
			}
        }
        else if (ColorfulVinyl)
		{ 
            if (SaveData.Instance.Coins >= VinylClrPrice)
            {
                // Same charge-then-save order as the Simple branch, using VinylClrPrice.
                SaveData.Instance.Coins -=  VinylClrPrice;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                VinylScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
                Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
                Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
                Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
                ColorPicker.SetActive(false);
                ReadData(playerSelection.current);
                ColorfulVinyl = false;
                ConfirmationScreen.SetActive(false);
                BackBtnObj.SetActive(true);
                VinylScreen.transform.GetChild(2).gameObject.SetActive(false);
            }
			else 
                {
                    NotEnough.SetActive(true); 
                    for (int i = 0; i < other.Length; i++)
                    {
						other[i].SetActive (false);
						StartCoroutine (Active ());
				}
			}
        }
        else if (CamaflogVinyl)
		{ 
            if (SaveData.Instance.Coins >= CamaflogPrice)
            {
                // Same charge-then-save order as the Simple branch, using CamaflogPrice.
                SaveData.Instance.Coins -=  CamaflogPrice;
                WriteData(playerSelection.current);
                GSF_SaveLoad.SaveProgress();
                VinylScreen.transform.GetChild(0).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
                Cameraa.GetComponent<GenericMoveCamera>().enabled = true;
                Cameraa.transform.DOLocalMove(InitCameraPos.transform.localPosition, 0.5f);
                Cameraa.transform.DOLocalRotate(InitCameraPos.transform.localRotation.eulerAngles, 0.5f);
                ColorPicker.SetActive(false);
                ReadData(playerSelection.current);
                CamaflogVinyl = false;
                ConfirmationScreen.SetActive(false);
                BackBtnObj.SetActive(true);
                VinylScreen.transform.GetChild(2).gameObject.SetActive(false);
            }
			else 
                {
                    NotEnough.SetActive(true); 
                    for (int i = 0; i < other.Length; i++)
                    {
						other[i].SetActive (false);
						StartCoroutine (Active ());
				}
			}
        }
    }

    /// <summary>
    /// Closes the confirmation only; the mode, preview and count stay as they were, so browsing can
    /// continue.
    /// </summary>
    public void No()
    {
        ConfirmationScreen.SetActive(false);
    }

    /// <summary>
    /// Undoes the NotEnough state after 1.5 seconds of scaled game time.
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
