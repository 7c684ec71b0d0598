/*
 * Fades a CanvasGroup's alpha to 1 or 0 with a coroutine that steps it once per frame.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour
{
    public CanvasGroup fadeCanvasGroup; // The CanvasGroup to fade
    public float fadeSpeed = 1.0f; // Speed of the fade

    public void FadeIn()
    {
        StartCoroutine(Fade(1.0f));
    }

    public void FadeOut()
    {
        StartCoroutine(Fade(0.0f));
    }

    private IEnumerator Fade(float targetAlpha)
    {
        while (!Mathf.Approximately(fadeCanvasGroup.alpha, targetAlpha))
        {
            // MoveTowards never overshoots, so alpha lands exactly on the target and the loop
            // ends, after about one second per full fade at fadeSpeed 1.
            fadeCanvasGroup.alpha = Mathf.MoveTowards(fadeCanvasGroup.alpha, targetAlpha, fadeSpeed * Time.deltaTime);
            yield return null;
        }
    }
}
