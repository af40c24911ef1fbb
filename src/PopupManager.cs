using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Makes the game's popups from their prefabs under its own object, which lives across scenes, so a
/// popup opened just before a scene load stays open. Each Show puts its popup on top of those open
/// and keeps the dim background just under the top one.
/// </summary>
public class PopupManager : SingletonDontDestroy<PopupManager>
{
    private const float ANIMATION_DURATION = 0.25f;

    public delegate void animationDelegate(GameObject popup, bool isShow, Action onComplete);

    /// <summary>
    /// One prefab a popup, each named after its popup class.
    /// </summary>
    public List<GameObject> popupPrefabs = new List<GameObject>();
    public PopupDimBackground dimBackground;

    /// <summary>
    /// The popups open, in the order they were shown, and the hidden ones kept for their next show
    /// (reserved popups and loading overlays).
    /// </summary>
    private List<PopupBase> _popups = new List<PopupBase>();

    public animationDelegate GetAnimationsByType(AnimationType type)
    {
        switch (type)
        {
            case AnimationType.SCALE:
                return ScaleAnimation;
            default:
                return null;
        }
    }

    /// <summary>
    /// Runs by real time, so popups open and close while the game is paused at time scale 0.
    /// </summary>
    private static void ScaleAnimation(GameObject popup, bool isShow, Action onComplete)
    {
        popup.transform.DOKill();
        popup.transform.localScale = isShow ? Vector3.zero : Vector3.one;
        popup.transform.DOScale(isShow ? Vector3.one : Vector3.zero, ANIMATION_DURATION)
            .SetEase(isShow ? Ease.OutBack : Ease.InBack)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            });
    }

    /// <summary>
    /// Reuses a hidden popup of that kind kept for its next show, or makes one from its prefab, and
    /// puts it on top.
    /// </summary>
    private T Make<T>() where T : PopupBase
    {
        T popup = _popups.OfType<T>().FirstOrDefault(p => !p.gameObject.activeSelf) ?? Create(typeof(T).Name).GetComponent<T>();
        _popups.Remove(popup);
        _popups.Add(popup);
        popup.transform.SetAsLastSibling();
        return popup;
    }

    private GameObject Create(string popupName)
    {
        GameObject popup = Instantiate(popupPrefabs.Find(p => p.name == popupName), transform);
        _popups.Add(popup.GetComponent<PopupBase>());
        return popup;
    }

    private T Open<T>(T popup) where T : PopupBase
    {
        popup.Show();
        AdjustDimPanel();
        return popup;
    }

    public void ShowYesNo(string message, string okText, string cancelText, Action onOk, Action onCancel = null)
    {
        PopupYesNo popup = Make<PopupYesNo>();
        popup.SetUp(message, string.IsNullOrEmpty(cancelText) ? "Cancel" : cancelText, string.IsNullOrEmpty(okText) ? "OK" : okText, onOk, onCancel);
        Open(popup);
    }

    public void ShowMessage(string message, string dismissText, Action onDismiss)
    {
        PopupMessage popup = Make<PopupMessage>();
        popup.SetUp(message, string.IsNullOrEmpty(dismissText) ? "OK" : dismissText, onDismiss);
        Open(popup);
    }

    public PopupContinues ShowContinues(Action onSkipOrTimeout, Action onOk)
    {
        PopupContinues popup = Make<PopupContinues>();
        popup.SetUp(onSkipOrTimeout, onOk);
        return Open(popup);
    }

    public PopupEndGame ShowEndGame(UserInfo userInfo, LevelInfo levelInfo, EndGameType type, int score, int perfectStreak)
    {
        PopupEndGame popup = Make<PopupEndGame>();
        popup.SetUp(userInfo, levelInfo, type, score, perfectStreak);
        return Open(popup);
    }

    public PopupGameEndClassic ShowEndGameClassic(int score, int bestScore, int stars)
    {
        PopupGameEndClassic popup = Make<PopupGameEndClassic>();
        popup.SetUp(score, bestScore, stars);
        return Open(popup);
    }

    public void ShowReward(object item)
    {
        PopupReward popup = Make<PopupReward>();
        popup.SetUp(item);
        Open(popup);
    }

    public void ShowRewardInfo(BallItem ball)
    {
        PopupRewardInfo popup = Make<PopupRewardInfo>();
        popup.SetUp(ball);
        Open(popup);
    }

    public void ShowStageInfo(LevelItem level, bool isLocked, Action onPlay)
    {
        PopupStageInfo popup = Make<PopupStageInfo>();
        popup.SetUp(level, isLocked, onPlay);
        Open(popup);
    }

    public void ShowPause(Action onResume, Action onHome)
    {
        PopupPause popup = Make<PopupPause>();
        popup.SetUp(onResume, onHome);
        Open(popup);
    }

    public void ShowSetting(bool isMusicOn, bool isVibrateOn)
    {
        PopupSettings popup = Make<PopupSettings>();
        popup.SetUp(isMusicOn, isVibrateOn);
        Open(popup);
    }

    /// <summary>
    /// Shows the loading overlay of that key, or changes the one already open under it.
    /// </summary>
    public void ShowLoading(string text, string key, bool withAnimation)
    {
        PopupLoadingInfo info = new PopupLoadingInfo(text, key, withAnimation);
        PopupLoading open = FindOpenLoading(info);
        if (open != null)
        {
            open.SetText(text);
            open.SetLoadingAnimate(withAnimation);
            return;
        }

        PopupLoading popup = Make<PopupLoading>();
        popup.SetDimBackground(dimBackground);
        popup.SetUp(info);
        popup.Show();
    }

    public void HideLoading(string key)
    {
        PopupLoading open = FindOpenLoading(new PopupLoadingInfo(string.Empty, key));
        if (open != null)
        {
            open.Hide();
        }
    }

    /// <summary>
    /// The caller changes and hides this overlay itself; once hidden it is taken out of the manager.
    /// </summary>
    public PopupLoading ShowTweakableLoading(string text)
    {
        PopupLoading popup = Make<PopupLoading>();
        popup.SetDimBackground(dimBackground);
        popup.SetUp(new PopupLoadingInfo(text), true);
        popup.Show();
        return popup;
    }

    private PopupLoading FindOpenLoading(PopupLoadingInfo info)
    {
        return _popups.OfType<PopupLoading>().FirstOrDefault(p => p.gameObject.activeSelf && p.Info != null && p.Info.Equals(info));
    }

    public void HideHighestOne()
    {
        PopupBase top = _popups.LastOrDefault(p => p.gameObject.activeSelf);
        if (top != null)
        {
            top.Hide();
        }
    }

    /// <summary>
    /// Readies a hidden popup of that name, so its next show needs no new instance.
    /// </summary>
    public void Reserve(string popupName)
    {
        GameObject popup = Create(popupName);
        popup.SetActive(false);
    }

    public void DestroyAllPopupOfKind(List<Type> types)
    {
        _popups.Where(p => types.Contains(p.GetType()) && p.gameObject.activeSelf).ToList().ForEach(p =>
        {
            _popups.Remove(p);
            p.gameObject.SetActive(false);
            Destroy(p.gameObject);
        });
        AdjustDimPanel();
    }

    /// <summary>
    /// Takes back a popup that has gone: it is destroyed, so each show starts from its prefab
    /// again, with its buttons as the prefab has them.
    /// </summary>
    public void Hide(GameObject popup)
    {
        _popups.Remove(popup.GetComponent<PopupBase>());
        popup.SetActive(false);
        Destroy(popup);
        AdjustDimPanel();
    }

    public void RemovePopup(PopupBase popup)
    {
        _popups.Remove(popup);
        Destroy(popup.gameObject);
        AdjustDimPanel();
    }

    /// <summary>
    /// The dim background fades in just under the top popup while any is open, and out when none is.
    /// </summary>
    public void AdjustDimPanel()
    {
        PopupBase top = _popups.LastOrDefault(p => p.gameObject.activeSelf);
        dimBackground.SetBlockTouched(top != null);
        dimBackground.FadeTo(top != null ? 1 : 0);
        if (top != null)
        {
            dimBackground.transform.SetAsLastSibling();
            top.transform.SetAsLastSibling();
        }
    }
}
