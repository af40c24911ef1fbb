/*
 * Tracks the current run of consecutive perfect baskets and unlocks this object's ball once that
 * run reaches 20. Init must run before any score arrives, because it subscribes to score events
 * and loads the stored best streak. Whenever the run beats the best, the new best is saved through
 * DataUtil. The progress methods read that saved best rather than the live run, so progress
 * survives restarts while the unlock still needs one unbroken run.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Chain20Perfects : BaseBehaviour, IRewardChecker
{
    /// <summary>
    /// Live run of perfects. Any non-perfect score resets it, so perfect, perfect, miss gives 1, 2,
    /// then 0.
    /// </summary>
    private int _perfects;
    private int _maxPerfect;

    public string rewardDetail = "Chain 20 perfects";

    public void Init()
    {
        AddListener();
        _perfects = 0;
        // Loaded so that the saved best only rises past the record from earlier sessions.
        _maxPerfect = DataUtil.GetMaxPerfectStreak();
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
        if (isPerfect)
        {
            _perfects++;

            if (_perfects > _maxPerfect)
            {
                _maxPerfect = _perfects;
                DataUtil.SetMaxPerfectStreak(_maxPerfect);
            }
        }
        else
        {
            _perfects = 0;
        }

        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        return _perfects >= 20;
    }

    public float GetProgressRatio()
    {
        return DataUtil.GetMaxPerfectStreak() / 20.0f;
    }

    public int GetCurrentProgress()
    {
        return DataUtil.GetMaxPerfectStreak();
    }

    public int GetMissionGoal()
    {
        return 20;
    }
}
