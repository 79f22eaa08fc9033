using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public static SaveData Instance { get; set; }

    public int Coins;
    public int Gems;
    public bool Premium;
    public bool RemoveAds;
    // One entry per car; true means owned. A new save owns the first car only.
    public bool[] CarsLock = { true, false, false, false, false, false, false, false, false, false };
    public List<CarsData> CarData = new List<CarsData>();
}

/// <summary>
/// The saved look, upgrades and bests of one car.
/// </summary>
[System.Serializable]
public class CarsData
{
    public Color FullBody, Hood, Roof, WindowTint, Rim, Calliper;

    public bool SimpleVinyl, ColorfullVinyl, CamaflogVinyl;
    public Color SimpleVinylColor, ColorfulVinylColor, CamaflogVinylColor;
    public int SimpleIndex, ColorfulIndex, CamaflogIndex;

    public Color LED;
    public bool LEDBool;

    public bool WheelModel;
    public int wheelModelIndex, wheelSizeIndex;

    public bool MetalBoolFullBody, MetalBoolHood, MetalBoolRoof;
    public int MetalFullBody, MetalHood, MetalRoof;

    public float ChamberVal, SuspensionVal;

    public int BestDrift, BestJump;

    public int EngineIndex, TurboIndex, TireIndex, TransmissionIndex, SuspensionIndex, NitroIndex;
}
