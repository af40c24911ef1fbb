/*
 * Plain data holder for one scheduled Android notification: its id, delay, texts, icons, and
 * whether sound, vibration and light are on, all three on by default.
 */
using DG.Tweening;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the level's countdown bar. Start takes the level info from GameManager, subscribes to score
/// and ball-grounded events, and starts a countdown unless the time type is INFINITY. The tween
/// drains timeImage's fill linearly to zero; below 0.3 fill it swaps in the time-out sprite and
/// loops a pulse. When it completes it shows timeOutObj, flags time-out and broadcasts OnTimeOut.
/// After that, a score in PER_BASKET mode cancels the time-out and restarts with a shorter maximum,
/// and the ball touching ground ends the game. SetConfiguration must run before ActiveTime or
/// StartTimer, since both read _levelInfo.
/// </summary>
public class TimeController : Singleton<TimeController> {
    public GameObject timer;
    public Image timeImage;
    public Sprite normalSprite;
    public Sprite timeOutSprite;
    public GameObject timeOutObj;

    private LevelInfo _levelInfo;
    public float _currentMaxTime;
    private bool isTimeOut = false;
    private Tweener timeTweener;
    private Sequence timeOutSeq;
    private bool isAniamting = false;
    // Use this for initialization
    void Start() {
        SetConfiguration(SingletonDontDestroy<GameManager>.Instance.LevelInfo);
        ActiveTime();
    }

    public void ActiveTime() {
        if (_levelInfo.timeType != TimeType.INFINITY) {
            timer.SetActive(true);
            StartTimer();
        }
        else {
            timer.SetActive(false);
        }
    }

    void OnDisable() {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
        GameEventBroadcaster.OnBallTouchGroundBroadcast -= OnTouchGround;
    }

    /// <summary>
    /// Stores the level and resets the running maximum to its limitedTime; the handlers added here
    /// are removed in OnDisable.
    /// </summary>
    public void SetConfiguration(LevelInfo info) {
        _levelInfo = info;
        SingletonDontDestroy<GameEventBroadcaster>.Instance.AddScoreListener(OnScore);
        GameEventBroadcaster.OnBallTouchGroundBroadcast += OnTouchGround;
        _currentMaxTime = _levelInfo.limitedTime;
    }

    public void StartTimer() {
        SetTime(_currentMaxTime, _currentMaxTime);
    }

    public void StopTimer() {
        if (timeTweener!=null) {
            timeTweener.Kill();
        }
    }

    /// <summary>
    /// With the default argument and PER_BASKET timing it shrinks the stored maximum; in every
    /// other case it only reads it.
    /// </summary>
    float GetTime(bool isDecreaseTime = true) {
        if (_levelInfo.timeType == TimeType.PER_BASKET && isDecreaseTime) {
            // The compound assignment shrinks the stored maximum itself, so after n baskets it
            // equals limitedTime times the ratio to the power n.
            return _currentMaxTime *= Constant.TIME_DECREASE_RATIO;
        }
        else {
            return _currentMaxTime;
        }
    }

    void OnScore(int score, bool isPerfect) {
        if (_levelInfo.timeType == TimeType.PER_BASKET) {
            // Clears the time-out already broadcast, so the game goes on.
            if (isTimeOut) {
                SingletonDontDestroy<GameEventBroadcaster>.Instance.OnTimeOutCancel();
            }
            // GetTime() runs first and shrinks _currentMaxTime, so GetTime(false) returns that
            // same value and the bar restarts full; e.g. limitedTime 10 with a ratio of 0.9
            // restarts at 9 of 9.
            SetTime(GetTime(), GetTime(false));
        }
    }

    public void Pause() {
        if (timeTweener != null && timeTweener.IsPlaying()) {
            timeTweener.Pause();
        }
    }

    public void Resume() {
        if (timeTweener != null && !timeTweener.IsPlaying()) {
            timeTweener.Play();
        }
    }

    void OnTouchGround() {
        // Only a ground touch after the countdown has run out ends the game.
        if (isTimeOut) {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnTimeOutGameEnd();
        }
    }

    /// <summary>
    /// Kills any running countdown first. The fill starts at currentTime/totalTime and the tween
    /// lasts currentTime seconds, so one unit drains per second.
    /// </summary>
    public void SetTime(float currentTime, float totalTime) {
        timeOutObj.SetActive(false);
        isTimeOut = false;
        if (timeTweener != null) {
            timeTweener.Kill();
        }
        timeImage.fillAmount = currentTime / totalTime;
        // Above 0.3 the pulse is stopped and the normal sprite restored; isAniamting is cleared so
        // a later pulse can start.
        if (timeImage.fillAmount > 0.3f) {
            if (timeOutSeq!=null) {
                timeOutSeq.Kill();
                isAniamting = false;
            }
            timeImage.sprite = normalSprite;
        }
        timeTweener = DOVirtual.Float(currentTime, 0, currentTime, (float f) =>
        {
            timeImage.fillAmount = f / totalTime;
            if (timeImage.fillAmount < 0.3f) {
                DoTimeOutAnimate();
            }
        }).SetEase(Ease.Linear).OnComplete(() =>
        {
            timeOutObj.SetActive(true);
            isTimeOut = true;
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnTimeOut();
        });
    }

    private void DoTimeOutAnimate() {
        // The tween calls this on every update below 0.3, so the flag keeps it to a single looping
        // sequence.
        if (isAniamting) {
            return;
        }

        timeOutSeq = DOTween.Sequence();
        timeImage.sprite = timeOutSprite;
        isAniamting = true;
        timeOutSeq.Append(timer.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f).SetEase(Ease.OutBack));
        timeOutSeq.Append(timer.transform.DOScale(new Vector3(1f, 1f, 1f), 0.1f).SetEase(Ease.Linear));
        // Minus one loops forever; the pulse stops only when SetTime kills the sequence.
        timeOutSeq.SetLoops(-1);
    }

}
