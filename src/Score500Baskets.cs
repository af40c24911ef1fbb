/*
 * Counts scored baskets across sessions and unlocks this object's ball at 500. Init loads the
 * stored basket count from DataUtil, and each score adds one to a local count whatever its points.
 * The count is not saved here, so the progress methods read DataUtil's stored value; 125 gives
 * 0.25.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Score500Baskets : BaseBehaviour, IRewardChecker
{
    private int score;

    public string rewardDetail = "Score 500 baskets";

    public void Init()
    {
        AddListener();
        score = DataUtil.GetNumberOfScoredBasket();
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
        // Counts baskets, not points, because the points parameter is not used.
        this.score ++;

        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        return score >= 500;
    }

    public float GetProgressRatio()
    {
        return DataUtil.GetNumberOfScoredBasket() / 500.0f;
    }

    public int GetCurrentProgress()
    {
        return DataUtil.GetNumberOfScoredBasket();
    }

    public int GetMissionGoal()
    {
        return 500;
    }
}
