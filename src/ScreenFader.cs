/*
 * Fades the screen image up to opaque after a delay, raises the static Switch event once it is
 * fully opaque, then fades back to clear. Each Fade call starts its own coroutine on this
 * component.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image to black and back. Switch is raised while the screen is black, so what is
/// shown can change unseen.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    static ScreenFader _instance;

    public static event Action Switch;

    [SerializeField]
    private Image fadeImage;

    [Range(0.1f, 5)]
    [SerializeField]
    private float fadeSpeed = 1;

    public static ScreenFader Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<ScreenFader>();
            }

            return _instance;
        }
    }

    public void Fade(float wait)
    {
        StartCoroutine(FadeRoutine(wait));
    }

    IEnumerator FadeRoutine(float wait)
    {
        yield return new WaitForSeconds(wait);
        Color color = fadeImage.color;

        while (color.a < 1)
        {
            // MoveTowards steps alpha by fadeSpeed per second, so at a fadeSpeed of 2 each
            // direction takes about half a second.
            color.a = Mathf.MoveTowards(color.a, 1, fadeSpeed * Time.deltaTime);
            fadeImage.color = color;
            yield return null;
        }

        // Switch is static, so it is raised for every fade; with no subscribers it is null, hence
        // the check.
        if (Switch != null)
        {
            Switch();
        }

        while (color.a > 0)
        {
            color.a = Mathf.MoveTowards(color.a, 0, fadeSpeed * Time.deltaTime);
            fadeImage.color = color;
            yield return null;
        }
    }
}
