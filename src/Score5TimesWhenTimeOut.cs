/*
 * Counts baskets scored while the time-out state is on and unlocks this object's ball at 5. A
 * time-out broadcast turns the state on. The count is kept across separate time-outs and games for
 * as long as the checker stays active, and only Init resets it.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Score5TimesWhenTimeOut : BaseBehaviour, IRewardChecker
{
    private int score;
    private bool _isTimeOut;

    public string rewardDetail = "Score 5 times with the timer at 0";

    public void Init()
    {
        AddListener();
        score = 0;
        _isTimeOut = false;
    }

    private void OnDestroy()
    {
        RemoveListener();
    }

    private void AddListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.AddScoreListener(OnScore);
        GameEventBroadcaster.OnTimeOutBroadcast += OnTimeOut;
        // A cancelled time-out or a game end ends the window, so only baskets during a time-out
        // count.
        GameEventBroadcaster.OnTimeOutCancelBroadcast += OnTimeOutCancel;
        GameEventBroadcaster.OnGameEndBroadcast += OnTimeOutCancel;
    }

    private void RemoveListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
        GameEventBroadcaster.OnTimeOutBroadcast -= OnTimeOut;
        GameEventBroadcaster.OnTimeOutCancelBroadcast -= OnTimeOutCancel;
        GameEventBroadcaster.OnGameEndBroadcast -= OnTimeOutCancel;
    }

    private void OnTimeOut()
    {
        _isTimeOut = true;
    }

    private void OnTimeOutCancel()
    {
        _isTimeOut = false;
    }

    private void OnScore(int score, bool isPerfect)
    {
        // Scores outside the window add nothing but still reach the completion check. For example,
        // three baskets in one time-out and two in a later one reach 5.
        if (_isTimeOut)
            this.score++;

        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        // This is at least, so baskets past 5 still complete.
        return score >= 5;
    }

    public void Unactive()
    {
        RemoveListener();
    }

    public string GetRewardDetail()
    {
        return rewardDetail;
    }

    public float GetProgressRatio()
    {
        return -1;
    }

    public int GetCurrentProgress()
    {
        return 0;
    }

    public int GetMissionGoal()
    {
        return 0;
    }
}
