/*
 * Keeps one LightManager alive across scenes through the static LM reference and provides a
 * coroutine that fades a Light's intensity over time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LightManager : MonoBehaviour
{
    public static LightManager LM;
    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (LM == null)
        {
            DontDestroyOnLoad(gameObject);
            LM = this;
        }
        else if (LM != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Must be started with StartCoroutine and advances once per frame by Time.deltaTime. Lerp
    /// clamps its fraction at 1, so the last frame lands exactly on the target. A duration of 0 or
    /// less skips the loop and leaves the intensity unchanged.
    /// </summary>
    public static IEnumerator ChangeLightTo(Light lightToFade, float intensity, float duration)
    {
        float counter = 0f;

        float startIntensity = lightToFade.intensity;
        float targetIntensity = intensity;
        float currentIntensity = lightToFade.intensity;

        while (counter < duration)
        {
            counter += Time.deltaTime;

            lightToFade.intensity = Mathf.Lerp(startIntensity,
                targetIntensity, counter / duration);
            yield return null;
        }
    }
}
