using UnityEngine;

/// <summary>
/// On each car: the underglow object and the car's decal textures.
/// </summary>
public class VinylWork : MonoBehaviour
{
    public GameObject LED;
    public Vinyls CarVinyls;
}
