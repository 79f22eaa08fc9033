using UnityEngine;

[System.Serializable]
public class WheelVariation
{
    public Mesh[] WheelSizes;
    public Texture wheelTex;
    public Texture NormalMaps;
}

[System.Serializable]
public class WheelSet
{
    public WheelVariation[] Wheelvariations;
}

/// <summary>
/// On each car: the four wheel meshes, their variations, and the body textures (eight metal
/// finishes and the plain one).
/// </summary>
public class WheelsWork : MonoBehaviour
{
    public MeshFilter FR, FL, BR, BL;
    public WheelSet[] wheels;
    public Texture[] MetalTextures;
    public Texture MainTexture;
}
