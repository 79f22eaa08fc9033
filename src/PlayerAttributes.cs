/*
 * Holds one selectable car's serialized settings: its object, three stats, lock and purchase
 * options with their prices, and each upgrade's price.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAttributes
{
    public GameObject PlayerObject;

    // Out of 100.
    public float Speed;
    public float Handling;
    public float Acceleration;

    public bool Locked;
    public bool CoinsBuy;
    public bool GemsBuy;
    public bool RWBuy;
    public int PriceCoins;
    public int PriceGems;
    public int RWCount;

    public int EnginePrice;
    public int TurboPrice;
    public int TirePrice;
    public int TransPrice;
    public int SuspensionPrice;
    public int NitroPrice;
}
