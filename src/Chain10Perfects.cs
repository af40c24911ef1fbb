/*
 * Counts consecutive perfect scores through the broadcaster's score listener and saves a new best
 * perfect streak whenever it is beaten. Once the streak reaches ten, it asks the broadcaster to
 * unlock the BallItem on this object. Init must run first to subscribe and reset the count, and
 * Unactive or destruction unsubscribes.
 */
using UnityEngine;
using Vexe.Runtime.Types;


public class Chain10Perfects : BaseBehaviour, IRewardChecker {

    public string rewardDetail = "Chain 10 perfects";
    private int _perfects = 0;
    private int _maxPerfect;

    public void Init()
    {
        AddListener();
        _perfects = 0;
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

    void OnDestroy()
    {
        RemoveListener();
    }

    void AddListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.AddScoreListener(OnScore);
    }

    void RemoveListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
    }

    void OnScore(int score , bool isPerfect)
    {
        if (isPerfect)
        {
            ++_perfects;
            if (_perfects > _maxPerfect)
            {
                _maxPerfect = _perfects;
                DataUtil.SetMaxPerfectStreak(_maxPerfect);
            }
        }else
        {
            _perfects = 0;
        }
        // Runs on every score, so each further perfect after ten requests the unlock again.
        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        return _perfects >= 10;
    }

    public float GetProgressRatio()
    {
        // Progress comes from the saved best streak, not the current one; a best of 5 gives 0.5,
        // and a best above 10 gives a ratio above 1.
        return DataUtil.GetMaxPerfectStreak() / 10f;
    }

    public int GetCurrentProgress()
    {
        return DataUtil.GetMaxPerfectStreak();
    }

    public int GetMissionGoal()
    {
        return 10;
    }
}
