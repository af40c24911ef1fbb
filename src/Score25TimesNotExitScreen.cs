/*
 * Counts baskets in a row with no border contact and unlocks this object's ball at 25. Each score
 * adds one whatever its points, and each border-contact broadcast resets the run to 0. The best
 * run is saved through DataUtil whenever it is beaten. Progress reads that saved best, so the bar
 * shows the best run ever while unlocking needs a live run of 25.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Score25TimesNotExitScreen : BaseBehaviour, IRewardChecker
{
    private int score;
    private int _maxScoreWithoutTouchTheScreen;

    public string rewardDetail = "Score 25 times without exiting the screen";

    public void Init()
    {
        AddListener();
        score = 0;
        _maxScoreWithoutTouchTheScreen = DataUtil.GetMaxScoreWithoutTouchBorder();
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
        GameEventBroadcaster.OnBallContactTheBorderBroadcast += OnBallTouchTheBorder;
    }

    private void RemoveListener()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
        GameEventBroadcaster.OnBallContactTheBorderBroadcast -= OnBallTouchTheBorder;
    }

    /// <summary>
    /// Which side the ball touched does not matter; either side resets the run.
    /// </summary>
    private void OnBallTouchTheBorder(bool isRightSide)
    {
        score = 0;
    }

    private void OnScore(int score, bool isPerfect)
    {
        // Counts baskets, not points, because the points parameter is not used.
        this.score++;

        // For example, with a stored best of 10, a run reaching 11 saves 11.
        if (this.score > _maxScoreWithoutTouchTheScreen)
        {
            _maxScoreWithoutTouchTheScreen = this.score;
            DataUtil.SetMaxScoreWithoutTouchBorder(_maxScoreWithoutTouchTheScreen);
        }

        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        return score >= 25;
    }

    public float GetProgressRatio()
    {
        return DataUtil.GetMaxScoreWithoutTouchBorder() / 25.0f;
    }

    public int GetCurrentProgress()
    {
        return DataUtil.GetMaxScoreWithoutTouchBorder();
    }

    public int GetMissionGoal()
    {
        return 25;
    }
}
