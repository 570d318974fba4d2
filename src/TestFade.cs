/*
 * On any trigger contact, fades the shared overlay in, then moves the entering object to the world
 * origin and fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestFade : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("hit");

        FadeSystem.instance.OnFade(1.5f, 1);

        Debug.Log("start fade");

        StartCoroutine(teleport(other));
    }

    IEnumerator teleport(Collider other)
    {
        // The wait equals the 1.5 s fade-in, so the move happens once the overlay reaches full
        // alpha.
        yield return new WaitForSeconds(1.5f);

        other.transform.position = new Vector3(0, 0, 0);

        FadeSystem.instance.OffFade(1.5f, 1f);

        Debug.Log("end fade");
    }
}
