/*
 * Fades a full-screen image's alpha in a coroutine, and Awake makes the last Fader to wake the
 * Instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Covers the screen with an image: FadeIn brings it from clear to opaque, FadeOut back.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance { get; private set; }

    public Image FadeImage;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float time)
    {
        // Stopping first lets a new fade replace one still running, so two fades never set the
        // alpha in the same frame.
        StopAllCoroutines();
        StartCoroutine(Fade(0, 1, time));
    }

    public void FadeOut(float time)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(1, 0, time));
    }

    IEnumerator Fade(float from, float to, float time)
    {
        Color clr = FadeImage.color;
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            clr.a = Mathf.Lerp(from, to, t / time);
            FadeImage.color = clr;
            yield return null;
        }
        // The loop stops before t reaches time, so the final alpha is set here; a time of 0 skips
        // the loop and jumps straight to it.
        clr.a = to;
        FadeImage.color = clr;
    }
}
