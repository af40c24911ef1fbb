/*
 * Provides a loading overlay and the info record that drives it. Instead of the base animation,
 * DoShow starts ShowPopup: it hides the overlay and fades the dim background while it blocks
 * touches, waits for Info, and holds back keys on the delay list for one second. It then reveals
 * the overlay and fades the dim in. Once the overlay is fully visible, the spinner circles switch
 * on one at a time. DoHide either removes a force-destroy instance from PopupManager or only
 * adjusts the shared dim panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Debug = System.Diagnostics.Debug;

[Serializable]
public class PopupLoadingInfo : IEquatable<PopupLoadingInfo>
{
    public string key = string.Empty;
    public string textShow = string.Empty;
    public bool isHaveAnimations = true;

    public PopupLoadingInfo(string textShow, string key = "", bool isHaveAnimations = true)
    {
        this.key = key;
        this.textShow = textShow;
        this.isHaveAnimations = isHaveAnimations;
    }

    /// <summary>
    /// Equality looks at the key alone; text and the animation flag aren't compared.
    /// </summary>
    public bool Equals(PopupLoadingInfo info)
    {
        if (key.Equals(info.key)) return true;
        return false;
    }
}

public class PopupLoading : PopupBase
{
    private const float DELAY_TIME = 1f;

    public GameObject[] circleObjs;
    public Text loadingText;
    public GameObject animations;
    public float spawnTimes;
    public PopupLoadingInfo Info;

    private PopupDimBackground _dimBackground;
    private CanvasGroup _canvasGroup;
    private bool _isNotSingleInstance;
    private bool _isShowing;
    private readonly List<string> _delayMessageList = new List<string>();

    public string Text
    {
        get { return Info.textShow; }
        set
        {
            Info.textShow = value;
            SetText(Info.textShow);
        }
    }

    public void SetDimBackground(PopupDimBackground background)
    {
        _dimBackground = background;
    }

    public void SetIsForceToDestroy(bool flag)
    {
        _isNotSingleInstance = flag;
    }

    protected override void Awake()
    {
        // base.Awake isn't called, so cachedGO, which DoShow and DoHide rely on, is set here
        // directly.
        cachedGO = gameObject;
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        InitDelayMessageList();
    }

    private void InitDelayMessageList()
    {
        // Only loading popups with this key wait DELAY_TIME before becoming visible.
        _delayMessageList.Add("DelayMessage");
    }

    /// <summary>
    /// In this implementation, we assume the pop-up will have render time even when facing the state that the fade time is 0.
    /// </summary>
    private IEnumerator SpawnCircleCoroutine()
    {
        foreach (var circle in circleObjs)
        {
            circle.SetActive(false);
        }
        // ShowPopup sets alpha to 1 only after any delay, so the circles stay off until the
        // overlay is actually visible.
        yield return new WaitUntil(() =>
        {
            return _canvasGroup && _canvasGroup.alpha == 1.0f;
        });

        for (var i = 0; i < circleObjs.Length; i++)
        {
            // With spawnTimes 0.2 and three circles, they appear 0.2, 0.4 and 0.6 s after the
            // reveal.
            yield return new WaitForSeconds(spawnTimes);
            circleObjs[i].SetActive(true);
        }
    }

    public void SetUp(PopupLoadingInfo info, bool isForceToDestroy = false)
    {
        Info = info;
        _isNotSingleInstance = isForceToDestroy;
        SetText(info.textShow);
        SetLoadingAnimate(info.isHaveAnimations);
    }

    public void SetLoadingAnimate(bool isHaveAnimate)
    {
        Info.isHaveAnimations = isHaveAnimate;
        if (animations != null)
        {
            var isActivateChanged = animations.activeSelf != isHaveAnimate;
            animations.SetActive(isHaveAnimate);
            // && binds tighter than ||: the spawn restarts on an active object when animations
            // were toggled, or when it isn't marked as showing.
            if (gameObject.activeSelf && isActivateChanged || (gameObject.activeSelf && !_isShowing))
            {
                StopCoroutine("SpawnCircleCoroutine");
                StartCoroutine("SpawnCircleCoroutine");
            }
        }
    }

    public void SetText(string text)
    {
        Info.textShow = text;
        // Null or empty text hides the label entirely rather than showing a blank line.
        if (string.IsNullOrEmpty(text))
        {
            if (loadingText != null) loadingText.gameObject.SetActive(false);
        }
        else
        {
            if (loadingText != null)
            {
                loadingText.gameObject.SetActive(true);
                loadingText.text = text;
            }
        }
    }

    private IEnumerator ShowPopup()
    {
        var mCanvas = gameObject.GetComponent<CanvasGroup>();
        // Starts fully transparent so nothing shows during the optional delay.
        if (mCanvas != null) mCanvas.alpha = 0;

        if (_dimBackground != null)
        {
            _dimBackground.SetBlockTouched(true);
            // The dim blocks touches straight away while fading to alpha 0; it fades back to 1
            // only once the overlay appears.
            _dimBackground.FadeTo();
        }

        // Info.key and Info.isHaveAnimations are read below, so this waits until an Info is
        // assigned.
        yield return new WaitUntil(() => Info != null);

        //have a delay when loading specific message.
        if (_delayMessageList.Contains(Info.key))
        {
            yield return new WaitForSeconds(DELAY_TIME);
        }

        if (mCanvas != null)
        {
            mCanvas.alpha = 1;
            if (Info.isHaveAnimations)
            {
                StopCoroutine("SpawnCircleCoroutine");
                StartCoroutine("SpawnCircleCoroutine");
            }
        }

        if (_dimBackground != null)
        {
            _dimBackground.FadeTo(1);
        }
    }

    public void ScaleUp(bool forward = true, Action callback = null)
    {
        // Forward grows from zero to full size; backward shrinks from full size to zero, both over
        // 0.35 s with InOutBack easing.
        var initScale = new Vector3(0, 0, 0);
        var toScale = new Vector3(1, 1, 1);
        var duration = 0.35f;

        if (!forward)
        {
            toScale = new Vector3(0, 0, 0);
            initScale = new Vector3(1, 1, 1);
        }

        // Kills earlier tweens on this transform so a reversed call restarts from its fixed start
        // scale.
        DOTween.Kill(gameObject.transform);
        gameObject.transform.localScale = initScale;
        gameObject.transform.DOScale(toScale, duration)
            .OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        }).SetEase(Ease.InOutBack);
    }

    protected override void DoShow(Action callback, PopupManager.animationDelegate customAnimations = null)
    {
        // A show request while already showing does nothing and doesn't restart the fade.
        if (_isShowing) return;

        cachedGO.SetActive(true);
        _isShowing = true;
        StartCoroutine(ShowPopup());
    }

    protected override void DoHide(Action callback, PopupManager.animationDelegate customAnimations = null)
    {
        if (cachedGO == null) return;
        cachedGO.SetActive(false);
        _isShowing = false;

        // Force-destroy instances are handed back to PopupManager and removed; the shared instance
        // stays and only the dim panel is adjusted.
        if (_isNotSingleInstance)
        {
            SingletonDontDestroy<PopupManager>.Instance.Hide(gameObject);
            SingletonDontDestroy<PopupManager>.Instance.RemovePopup(this);
        }
        else
        {
            SingletonDontDestroy<PopupManager>.Instance.AdjustDimPanel();
        }
    }
}
