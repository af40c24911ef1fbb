/*
 * Sums the points of the current game and unlocks this object's ball as soon as the total reaches
 * 100, without waiting for the game to end. The total resets at Init and at every game start.
 * GetCurrentProgress reports the live total against a goal of 100, while GetProgressRatio returns
 * -1.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Score100Point : BaseBehaviour, IRewardChecker
{
    private int score;

    public string rewardDetail = "Score 100 points in one game";

    public void Init()
    {
        AddListener();
        score = 0;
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
        GameEventBroadcaster.OnGameStartBroadcast += OnGameStart;
    }

    private void RemoveListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
        GameEventBroadcaster.OnGameStartBroadcast -= OnGameStart;
    }

    private void OnGameStart()
    {
        // Starts at zero on each game, so points from earlier games do not count.
        score = 0;
    }

    private void OnScore(int score, bool isPerfect)
    {
        // The parameter shadows the field, so this.score is the running total. For example, 60
        // then 45 gives 105 and unlocks.
        this.score += score;
        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        // This is at least, not exactly, so overshooting 100 still completes.
        return score >= 100;
    }

    public float GetProgressRatio()
    {
        return -1;
    }

    public int GetCurrentProgress()
    {
        return score;
    }

    public int GetMissionGoal()
    {
        return 100;
    }
}
