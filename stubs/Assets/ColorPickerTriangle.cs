// Stand-in for the colour picker asset: holds the colour that a drag on it picks.
using UnityEngine;

public class ColorPickerTriangle : MonoBehaviour
{
    public Color TheColor = Color.white;

    public void SetNewColor(Color NewColor)
    {
        TheColor = NewColor;
    }
}
