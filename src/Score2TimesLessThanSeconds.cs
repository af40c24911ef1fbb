/*
 * Unlocks this object's ball when two scores land within 1.5 seconds of each other. Each score
 * first checks the flag left by the previous score. It then sets the flag and starts a DOTween
 * delayed call that clears it after 1.5 s, replacing any earlier call.
 */
using UnityEngine;
using Vexe.Runtime.Types;
using DG.Tweening;

public class Score2TimesLessThanSeconds : BaseBehaviour, IRewardChecker
{
    private bool isUnderTime;
    private Tween timer;

    public string rewardDetail = "Score 2 times in less than 1.5 seconds";

    public void Init()
    {
        AddListener();
        isUnderTime = false;

        // Stops a call still pending from an earlier activation, so the flag starts false.
        if (timer != null)
            timer.Kill(false);
    }

    private void OnDestroy()
    {
        RemoveListener();
    }

    private void AddListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.AddScoreListener(OnScore);
    }

    private void RemoveListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
    }

    private void OnScore(int score, bool isPerfect)
    {
        // Killing the previous call before starting a new one stops an old timer from clearing the
        // new window early.
        if (timer != null)
            timer.Kill(false);

        // The check runs before the flag is set, so it sees only the previous score's window.
        // Scores at 0 s and 1.2 s complete the mission; scores at 0 s and 1.6 s do not.
        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }

        isUnderTime = true;

        timer = DOVirtual.DelayedCall(1.5f, () =>
        {
            isUnderTime = false;
        });
    }

    public bool IsDoneMission()
    {
        return isUnderTime;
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
