using UnityEngine;

/// <summary>
/// Scrolls the texture of a road arrow while it is shown.
/// </summary>
public class MoveMat : MonoBehaviour
{
    public float speed = 1f;
    float offset;

    public void StartArrowEffect()
    {
        offset = 0;
        GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0, offset);
    }

    void Update()
    {
        offset += speed * Time.deltaTime;
        GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0, offset);
    }
}
