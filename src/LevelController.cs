/*
 * Tracks progress toward the current level's goals and reports success or failure through
 * GameEventBroadcaster. Start loads the level info from GameManager, then subscribes to score
 * events only if a score-related goal is set and to spine contact only if the level has a spine;
 * OnDestroy unsubscribes under the same conditions. Each score event updates total score, scored
 * balls, perfect count and perfect streak in that order, and each check may raise MissionComplete
 * on its own.
 */
using UnityEngine;

public class LevelController : Singleton<LevelController>
{
    private LevelInfo _info;
    public int score;
    public int scoredBall;
    public int perfectNumber;
    /// <summary>
    /// Current run of perfect shots; SetLevelInfo does not reset it.
    /// </summary>
    private int perStreak;

    public void Start()
    {
        SetLevelInfo(SingletonDontDestroy<GameManager>.Instance.LevelInfo);
        SetListener();
    }

    public void SetLevelInfo(LevelInfo info)
    {
        _info = info;
        score = 0;
        scoredBall = 0;
        perfectNumber = 0;
    }

    void SetListener()
    {
        // Same condition as in OnDestroy, so subscribe and unsubscribe stay paired.
        if (_info.goalScoredBalls > 0 || _info.goalScores > 0 || _info.goalPerfect > 0 || _info.perfectStreak > 0)
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.AddScoreListener(GainScores);
        }

        if (_info.isHaveSpine)
        {
            // Touching a spine fails the mission at once.
            GameEventBroadcaster.OnContactTheSpineBroadcast += ContactTheSpine;
        }
    }

    private void OnDestroy()
    {
        if (_info.goalScoredBalls > 0 || _info.goalScores > 0 || _info.goalPerfect > 0|| _info.perfectStreak > 0)
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(GainScores);
        }

        if (_info.isHaveSpine)
        {
            GameEventBroadcaster.OnContactTheSpineBroadcast -= ContactTheSpine;
        }
    }
    
    void ContactTheSpine()
    {
        MissionFailed();
    }

    /// <summary>
    /// One shot can meet several goals, so MissionComplete may be raised more than once per event.
    /// </summary>
    void GainScores(int score, bool isPerfect)
    {
        CheckScore(score);
        CheckScoredBall();
        CheckPerfectCount(isPerfect);
        CheckPerfectStreak(isPerfect);
    }

    void CheckScore(int score)
    {
        this.score += score;
        if (_info.goalScores > 0)
        {
            if (this.score >= _info.goalScores)
            {
                MissionComplete();
            }
        }
    }

    void CheckScoredBall()
    {
        scoredBall++;
        // A goal of 0 means no such goal; the count still grows.
        if (_info.goalScoredBalls > 0)
        {
            if (scoredBall >= _info.goalScoredBalls)
            {
                MissionComplete();
            }
        }
    }

    void CheckPerfectStreak(bool isPerfect)
    {
        if (_info.perfectStreak > 0)
        {
            // With a streak goal, any non-perfect score fails the mission; e.g. a goal of 3 needs
            // three perfect shots in a row.
            if (!isPerfect)
            {
                MissionFailed();
            }
            else
            {
                perStreak++;
                if (perStreak >= _info.perfectStreak)
                {
                    MissionComplete();
                }
            }
        }
    }

    void CheckPerfectCount(bool isPerfect)
    {
        if (_info.goalPerfect > 0 && isPerfect)
        {
            perfectNumber++;
            if (perfectNumber >= _info.goalPerfect)
            {
                MissionComplete();
            }
        }
    }

    void MissionComplete()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnDoneMission();
    }

    void MissionFailed()
    {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnMissionFailed();
    }
}
