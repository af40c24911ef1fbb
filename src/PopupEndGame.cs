/*
 * Shows an end-of-stage popup whose title sprite is picked by EndGameType from an inspector-built
 * map. SetUp locks the next button for one second. Once the show animation ends, a countdown
 * presses next automatically after Constant.STAGE_GAME_END_SHOW_DURATION. Pressing next, by hand
 * or by timer, locks the buttons, stops the countdown, runs the next callback and hides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupEndGame : PopupBase
{
    [SerializeField] public Image titleImage;
    [SerializeField] public Button nextButton;
    [SerializeField] public List<EndgameTitleInfo> titleInfo = new List<EndgameTitleInfo>();
    private Dictionary<EndGameType, Sprite> _titleMap = new Dictionary<EndGameType, Sprite>();
    private Action nextCallback;

    protected override void Awake()
    {
        base.Awake();
        InitTitleInfo();
    }

    private void InitTitleInfo()
    {
        // A type listed twice keeps the sprite of its last entry.
        titleInfo.ForEach(t => _titleMap[t.type] = t.sprite);
    }

    public void SetUp(UserInfo userInfo, LevelInfo levelInfo, EndGameType type, int score, int perfectStreak)
    {
        // A type with no entry leaves the current title sprite in place.
        if (titleImage && _titleMap.ContainsKey(type))
        {
            titleImage.sprite = _titleMap[type];
        }

        nextButton.interactable = false;
        DOVirtual.DelayedCall(1.0f, () => { nextButton.interactable = true; });
    }

    public override void Show(Action didShowCallback = null)
    {
        if (cachedGO == null) return;
        Debug.Log("Show [" + cachedGO.name + "]PopupMgr");

        DoShow(() =>
        {
            // Clears any earlier countdown so a second show doesn't stack two timers.
            StopAllCoroutines();
            StartCoroutine(StartCountDownCoroutine());
            if (didShowCallback != null) didShowCallback();
        }, SingletonDontDestroy<PopupManager>.Instance.GetAnimationsByType(AnimationType));
    }

    private IEnumerator StartCountDownCoroutine()
    {
        yield return new WaitForSeconds(Constant.STAGE_GAME_END_SHOW_DURATION);
        OnTouchNextButton();
    }

    public void SetNextCallback(Action callback)
    {
        nextCallback = callback;
    }

    public void OnTouchNextButton()
    {
        DisableAllButtons();
        nextButton.interactable = false;
        // Stops the pending countdown so a manual press isn't followed by a second, automatic one.
        StopAllCoroutines();
        // The callback runs at once, before Hide starts, not after the popup has finished hiding.
        if (nextCallback != null) nextCallback.Invoke();
        Hide(null);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b => { b.interactable = false; });
    }
}
