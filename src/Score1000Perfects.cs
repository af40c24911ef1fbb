/*
 * Counts every perfect basket across sessions and unlocks this object's ball at 1000. Init loads
 * the stored total from DataUtil, and each perfect score then adds one to a local count. This
 * class does not save the count, so the progress methods read DataUtil's stored value; 250 stored
 * gives a ratio of 0.25.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Score1000Perfects : BaseBehaviour, IRewardChecker
{
    private int perfects;

    public string rewardDetail = "Score 1000 perfects";

    public void Init()
    {
        AddListener();
        perfects = DataUtil.GetNumberOfPerfects();
    }

    public string GetRewardDetail()
    {
        return rewardDetail;
    }

    public void Unactive()
    {
        RemoveListener();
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
        // Non-perfect scores add zero but still reach the completion check.
        perfects += isPerfect ? 1 : 0;

        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        return perfects >= 1000;
    }

    public float GetProgressRatio()
    {
        return DataUtil.GetNumberOfPerfects() / 1000.0f;
    }

    public int GetCurrentProgress()
    {
        return DataUtil.GetNumberOfPerfects();
    }

    public int GetMissionGoal()
    {
        return 1000;
    }
}
