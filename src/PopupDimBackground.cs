/*
 * Fades a dim layer's CanvasGroup alpha toward a target over a configurable time, 0.1 s by
 * default, and toggles whether it blocks raycasts. Both calls do nothing until Start has cached
 * the CanvasGroup.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class PopupDimBackground : MonoBehaviour
{
    private CanvasGroup _canvasGroup;
    private float _alphaFadeTime = 0.1f;

    private void Start()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    public void SetFadeTime(float time)
    {
        _alphaFadeTime = time;
    }

    # region Alpha Change

    private IEnumerator FadeToAlpha(float alpha)
    {
        if (_canvasGroup == null) yield break;

        float start = Time.time;
        while (_canvasGroup.alpha != alpha)
        {
            float elapsed = Time.time - start;
            // normalisedTime climbs from 0 to 1 across the fade time; at 1 the lerp lands exactly
            // on the target and the loop ends. With 0.1 s, at 0.05 s alpha moves halfway from its
            // current value.
            float normalisedTime = Mathf.Clamp(elapsed / _alphaFadeTime, 0f, 1f);

            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, alpha, normalisedTime);
            yield return 0;
        }
        yield return true;
    }

    public void FadeTo(float alpha = 0f)
    {
        // Stopping by name cancels a fade started by this same string call, so a new fade replaces
        // the old one rather than fighting it.
        StopCoroutine("FadeToAlpha");
        StartCoroutine("FadeToAlpha", alpha);
    }

    public void SetBlockTouched(bool isBlock)
    {
        if (_canvasGroup == null) return;
        _canvasGroup.blocksRaycasts = isBlock;
    }

    #endregion
}
