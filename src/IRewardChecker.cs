/// <summary>
/// The mission that unlocks a ball, on the ball's own object. RewardController starts it and stops
/// it once the ball unlocks; the reward popups read its text and progress.
/// </summary>
public interface IRewardChecker
{
    void Init();
    void Unactive();
    string GetRewardDetail();
    bool IsDoneMission();
    /// <summary>
    /// A negative ratio means the mission has no progress to show.
    /// </summary>
    float GetProgressRatio();
    int GetCurrentProgress();
    int GetMissionGoal();
}
