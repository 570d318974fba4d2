/*
 * Singleton that fades the material of the UI Image tagged Fade by animating its color alpha in
 * coroutines. OnFade raises alpha from 0 to a target, and OffFade lowers it from that target to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeSystem : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static FadeSystem instance = null;

    Material material;
    Color color;

    void Awake() // Start()보다 먼저 실행
    {
        instance = this;
        material = GameObject.FindWithTag("Fade").GetComponent<UnityEngine.UI.Image>().material;
        Debug.Log("material : " + material.name);
        color.a = 0;
        color = material.color;
    }

    public void OnFade(float time, float percent)
    {
        StartCoroutine(FadeOn(time, percent));
    }
    public void OffFade(float time, float percent)
    {
        StartCoroutine(FadeOff(time, percent));
    }

    IEnumerator FadeOn(float time, float percent)
    {
        color = material.color;
        float deltaTime = 0;
        while (deltaTime < time)
        {
            deltaTime += Time.deltaTime;
            // Example: time 1.5 and percent 1, so after 0.75 s alpha is Lerp(0, 1, 0.5) = 0.5.
            // Lerp clamps t above 1.
            color.a = Mathf.Lerp(0, percent, deltaTime / time);
            material.color = color;
            Debug.Log(color.a + "    material.color.a : " + material.color.a);
            yield return new WaitForEndOfFrame();
        }
        // Leaves alpha at percent even when time is 0 or negative and the loop never runs.
        color.a = percent;
        material.color = color;
    }

    IEnumerator FadeOff(float time, float percent)
    {
        // Starts from the color left by the previous write instead of rereading the material.
        float deltaTime = 0;
        while (deltaTime < time)
        {
            deltaTime += Time.deltaTime;
            color.a = Mathf.Lerp(percent, 0, deltaTime / time);
            material.color = color;

            yield return new WaitForEndOfFrame();
        }
        color.a = 0;
        material.color = color;
    }
}
