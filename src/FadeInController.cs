/*
 * On every enable, fades this object's Image (or, if there is no Image, its Text) from transparent
 * to its own colour at full alpha. The alpha rises by 0.9 per second, so it takes about 1.1
 * seconds. A Text component is required when there is no Image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeInController : MonoBehaviour
{
   
    private Text text;
    private Image image;
    Color col;
    float targetAlpha;
    void OnEnable()
    {
        if (GetComponent<Image>() != null)
        {
            image= GetComponent<Image>();
            col=image.color;
            targetAlpha = 1.0f;
            col.a = 0f;
            image.color = col;
            StartCoroutine(FadeInImage());
        }
        else
        {
            text = GetComponent<Text>();
            col = text.color;
            targetAlpha = 1.0f;
            col.a = 0f;
            text.color = col;
            StartCoroutine(FadeInText());
        }
        
    }

    IEnumerator FadeInText()
    {
        
        // MoveTowards lands exactly on the target once within one step, so this exact comparison
        // ends the loop.
        while (col.a != targetAlpha)
        {
            col.a = Mathf.MoveTowards(col.a, targetAlpha, .9f * Time.deltaTime);
            text.color = col;
            yield return null;
        }
    }
    IEnumerator FadeInImage()
    {

        while (col.a != targetAlpha)
        {
            col.a = Mathf.MoveTowards(col.a, targetAlpha, .9f * Time.deltaTime);
            image.color = col;
            yield return null;
        }
    }
}
