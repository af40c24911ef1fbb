/*
 * Runs a countdown popup that offers the player a chance to continue. SetUp must come before Show:
 * it stores the hide and OK callbacks and locks the skip button. Once the show animation ends, a
 * DOTween value tween shrinks the timer bar's x scale from 1 to 0 over
 * Constant.WATCH_VIDEO_DURATION, and the skip button unlocks one second in. Either button, or the
 * timer running out (which takes the skip path), disables every button, kills the timer and hides
 * with the matching callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupContinues : PopupBase
{
    [SerializeField] public Image timerFiller;
    [SerializeField] public Button skipButton;
    private Tweener timerTweener;
    private Tween skipEnableTween;
    private Action onHideCallback;
    private Action onOkCallback;

    public void SetUp(Action onHide, Action onOk)
    {
        onHideCallback = onHide;
        onOkCallback = onOk;
        skipButton.interactable = false;
    }

    public override void Show(Action didShowCallback = null)
    {
        if (cachedGO == null) return;
        Debug.Log("Show [" + cachedGO.name + "]PopupMgr");
        DoShow(() =>
        {
            var time = Constant.WATCH_VIDEO_DURATION;
            // The bar's width tracks the remaining time: with a 10 s duration, 5 s in the scale is
            // (0.5, 1).
            timerTweener = DOVirtual.Float(1f
                , 0f
                , time
                , f => { timerFiller.transform.localScale = new Vector3(f, 1f); })
                .OnComplete(OnTouchSkipButton);
            skipEnableTween = DOVirtual.DelayedCall(1.0f, () => { skipButton.interactable = true; });
            if (didShowCallback != null) didShowCallback();
        }, SingletonDontDestroy<PopupManager>.Instance.GetAnimationsByType(AnimationType));
    }

    public void OnTouchOkButton()
    {
        DisableAllButtons();
        // Killing the timer here keeps its OnComplete from also running the skip path once OK has
        // been pressed.
        if (timerTweener != null) timerTweener.Kill();
        Hide(onOkCallback);
    }

    public void OnTouchSkipButton()
    {
        DisableAllButtons();
        if (timerTweener != null) timerTweener.Kill();
        Hide(onHideCallback);
    }

    private void DisableAllButtons()
    {
        // Skip's pending enable is killed too, so no button comes back during the hide.
        if (skipEnableTween != null) skipEnableTween.Kill();
        GetComponentsInChildren<Button>().Foreach(b => { b.interactable = false; });
    }
}
