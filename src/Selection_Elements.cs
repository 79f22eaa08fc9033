/*
 * Serialized references to a loading screen and its slider, three stat bars, and the play and
 * navigation buttons.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Selection_Elements
{
    public GameObject LoadingScreen;
    public Slider FillBar;

    public Image Speed_Bar;
    public Image Handling_Bar;
    public Image Acceleration_Bar;

    public Button PlayBtn;
    public GameObject PrevBtn;
    public GameObject NextBtn;
}
