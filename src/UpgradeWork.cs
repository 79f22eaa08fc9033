/*
 * Runs an upgrade shop for the car chosen in playerSelection: part levels live in
 * SaveData.Instance.CarData and part prices in playerSelection.Players, both indexed by
 * playerSelection.current. The six click handlers share one pattern: they check the level cap and
 * the coin balance, then charge, raise the level, save, double the price and refresh the labels.
 * UpdateClick and BackBtn slide the shop panel in and out with DOTween. UpdateText must run after
 * current changes so the labels show the selected car.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeWork : MonoBehaviour
{
	/// <summary>
	/// Supplies the selected index, the per-car price table, the NotEnough dialog, its coin sprite
	/// and the DialogEnd coroutine that every purchase handler relies on.
	/// </summary>
	public GSF_PlayerSelection playerSelection;

	/// <summary>
	/// Child index 1 of this object is the panel that slides. A different child order would move
	/// the wrong object.
	/// </summary>
	public GameObject UpgradeScreen;

	public GameObject BgTo;

	public GameObject BgFrom;

	public Text CoinsText;

	public Text GemsText;

	public Text EngineLevel;

	public Text EnginePrice;

	public Text TurboLevel;

	public Text TurboPrice;

	public Text TireLevel;

	public Text TirePrice;

	public Text TransmissionLevel;

	public Text TransmissionPrice;

	public Text SuspensionLevel;

	public Text SuspensionPrice;

	public Text NitroLevel;

	public Text NitroPrice;

	private void Start()
	{
	}

	public void UpdateClick()
	{
		// Tweens the panel over 0.5 seconds to BgTo's localPosition. The result matches BgTo's
		// placement only when both objects sit in the same parent coordinate space.
		UpgradeScreen.transform.GetChild(1).DOLocalMove(BgTo.transform.localPosition, 0.5f);
	}

	/// <summary>
	/// Writes coins, gems and each part's level and next price as plain numbers. It reads only the
	/// current car, so calling it before current is set shows another car's data.
	/// </summary>
	public void UpdateText()
	{
		CoinsText.text = SaveData.Instance.Coins.ToString();
		GemsText.text = SaveData.Instance.Gems.ToString();
		EngineLevel.text = SaveData.Instance.CarData[playerSelection.current].EngineIndex.ToString();
		EnginePrice.text = playerSelection.Players[playerSelection.current].EnginePrice.ToString();
		TurboLevel.text = SaveData.Instance.CarData[playerSelection.current].TurboIndex.ToString();
		TurboPrice.text = playerSelection.Players[playerSelection.current].TurboPrice.ToString();
		TireLevel.text = SaveData.Instance.CarData[playerSelection.current].TireIndex.ToString();
		TirePrice.text = playerSelection.Players[playerSelection.current].TirePrice.ToString();
		TransmissionLevel.text = SaveData.Instance.CarData[playerSelection.current].TransmissionIndex.ToString();
		TransmissionPrice.text = playerSelection.Players[playerSelection.current].TransPrice.ToString();
		SuspensionLevel.text = SaveData.Instance.CarData[playerSelection.current].SuspensionIndex.ToString();
		SuspensionPrice.text = playerSelection.Players[playerSelection.current].SuspensionPrice.ToString();
		NitroLevel.text = SaveData.Instance.CarData[playerSelection.current].NitroIndex.ToString();
		NitroPrice.text = playerSelection.Players[playerSelection.current].NitroPrice.ToString();
	}

	public void EngineClick()
	{
		// Purchases stop once the level equals 10. At that cap, a click does nothing, with no
		// dialog and no refresh.
		if (SaveData.Instance.CarData[playerSelection.current].EngineIndex != 10)
		{
			if (SaveData.Instance.Coins >= playerSelection.Players[playerSelection.current].EnginePrice)
			{
				// Worked example: with 1200 coins and a price of 500, coins drop to 700, the level
				// rises by one and the price becomes 1000.
				SaveData.Instance.Coins -= playerSelection.Players[playerSelection.current].EnginePrice;
				SaveData.Instance.CarData[playerSelection.current].EngineIndex++;
				// The save runs before the price doubles, so that call stores the new coin and
				// level values. Whether the doubled price is stored depends on code outside this
				// class.
				GSF_SaveLoad.SaveProgress();
				// Doubling makes each later level cost twice the last, so the price grows as 500,
				// 1000, 2000 and so on from a starting price of 500.
				playerSelection.Players[playerSelection.current].EnginePrice *= 2;
				UpdateText();
			}
			else
			{
				// When coins fall short, nothing is deducted or saved. The shared dialog gets the
				// coin icon, and DialogEnd, started on this component, handles closing it.
				playerSelection.NotEnough.SetActive(true);
				playerSelection.NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = playerSelection.coins;
				StartCoroutine(playerSelection.DialogEnd());
			}
		}
	}

	public void TurboClick()
	{
		// Turbo follows the same cap, charge, save and double sequence as the engine.
		if (SaveData.Instance.CarData[playerSelection.current].TurboIndex != 10)
		{
			if (SaveData.Instance.Coins >= playerSelection.Players[playerSelection.current].TurboPrice)
			{
				SaveData.Instance.Coins -= playerSelection.Players[playerSelection.current].TurboPrice;
				SaveData.Instance.CarData[playerSelection.current].TurboIndex++;
				GSF_SaveLoad.SaveProgress();
				playerSelection.Players[playerSelection.current].TurboPrice *= 2;
				UpdateText();
			}
			else
			{
				playerSelection.NotEnough.SetActive(true);
				playerSelection.NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = playerSelection.coins;
				StartCoroutine(playerSelection.DialogEnd());
			}
		}
	}

	public void TireClick()
	{
		// Tires follow the same sequence and share the coin-shortage dialog.
		if (SaveData.Instance.CarData[playerSelection.current].TireIndex != 10)
		{
			if (SaveData.Instance.Coins >= playerSelection.Players[playerSelection.current].TirePrice)
			{
				SaveData.Instance.Coins -= playerSelection.Players[playerSelection.current].TirePrice;
				SaveData.Instance.CarData[playerSelection.current].TireIndex++;
				GSF_SaveLoad.SaveProgress();
				playerSelection.Players[playerSelection.current].TirePrice *= 2;
				UpdateText();
			}
			else
			{
				playerSelection.NotEnough.SetActive(true);
				playerSelection.NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = playerSelection.coins;
				StartCoroutine(playerSelection.DialogEnd());
			}
		}
	}

	public void TransClick()
	{
		// The transmission level is stored as TransmissionIndex and priced from TransPrice.
		if (SaveData.Instance.CarData[playerSelection.current].TransmissionIndex != 10)
		{
			if (SaveData.Instance.Coins >= playerSelection.Players[playerSelection.current].TransPrice)
			{
				SaveData.Instance.Coins -= playerSelection.Players[playerSelection.current].TransPrice;
				SaveData.Instance.CarData[playerSelection.current].TransmissionIndex++;
				GSF_SaveLoad.SaveProgress();
				playerSelection.Players[playerSelection.current].TransPrice *= 2;
				UpdateText();
			}
			else
			{
				playerSelection.NotEnough.SetActive(true);
				playerSelection.NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = playerSelection.coins;
				StartCoroutine(playerSelection.DialogEnd());
			}
		}
	}

	public void SusClick()
	{
		// The suspension level is stored as SuspensionIndex and priced from SuspensionPrice.
		if (SaveData.Instance.CarData[playerSelection.current].SuspensionIndex != 10)
		{
			if (SaveData.Instance.Coins >= playerSelection.Players[playerSelection.current].SuspensionPrice)
			{
				SaveData.Instance.Coins -= playerSelection.Players[playerSelection.current].SuspensionPrice;
				SaveData.Instance.CarData[playerSelection.current].SuspensionIndex++;
				GSF_SaveLoad.SaveProgress();
				playerSelection.Players[playerSelection.current].SuspensionPrice *= 2;
				UpdateText();
			}
			else
			{
				playerSelection.NotEnough.SetActive(true);
				playerSelection.NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = playerSelection.coins;
				StartCoroutine(playerSelection.DialogEnd());
			}
		}
	}

	public void NitroClick()
	{
		// Nitro uses the same level cap of 10 and price doubling as the other parts.
		if (SaveData.Instance.CarData[playerSelection.current].NitroIndex != 10)
		{
			if (SaveData.Instance.Coins >= playerSelection.Players[playerSelection.current].NitroPrice)
			{
				SaveData.Instance.Coins -= playerSelection.Players[playerSelection.current].NitroPrice;
				SaveData.Instance.CarData[playerSelection.current].NitroIndex++;
				GSF_SaveLoad.SaveProgress();
				playerSelection.Players[playerSelection.current].NitroPrice *= 2;
				UpdateText();
			}
			else
			{
				playerSelection.NotEnough.SetActive(true);
				playerSelection.NotEnough.transform.GetChild(0).GetComponent<Image>().sprite = playerSelection.coins;
				StartCoroutine(playerSelection.DialogEnd());
			}
		}
	}

	public void BackBtn()
	{
		// Slides the same panel back to BgFrom's local position over 0.5 seconds, reversing
		// UpdateClick.
		UpgradeScreen.transform.GetChild(1).DOLocalMove(BgFrom.transform.localPosition, 0.5f);
	}
}
