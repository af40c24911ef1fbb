/*
 * Serializable per-level settings: goals, time limit, hazards and the ball control type.
 */
using System;
[Serializable]
public class LevelInfo {

    public bool isScoreFromBack = false;
    public bool isHaveDeadGround = false;
    public bool isHaveSpine = false;

    public float limitedTime = 0;

    public int goalScores = 0;
    public int goalScoredBalls = 0;
    public int perfectStreak = 0;
    public int goalPerfect = 0;
    public int continueTimes = -1;

   

    public BallSpeed ballSpeed = BallSpeed.NORMAL;
    public HoopType hoopType = HoopType.NORMAL;
    /// <summary>
    /// Read by BallController.SetConfiguration; the default is normal gravity with a rightward
    /// push.
    /// </summary>
    public BallControllType controllerType = BallControllType.GRAVITY_RIGHT;
    public TimeType timeType = TimeType.TOTAL;
}
