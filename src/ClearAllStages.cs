/*
 * Unlocks this object's ball when the all-stages-cleared broadcast fires after Init has subscribed
 * to it. Completion depends only on that event arriving, not on any counted state. So
 * IsDoneMission returns true, and the progress methods return -1, 0 and 0.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class ClearAllStages : BaseBehaviour, IRewardChecker
{
    private int score;

    public string rewardDetail = "Clear all stages";

    public void Init()
    {
        AddListener();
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
        GameEventBroadcaster.OnClearAllStagesBroadcast += OnClearAllStages;
    }

    private void RemoveListener()
    {
        GameEventBroadcaster.OnClearAllStagesBroadcast -= OnClearAllStages;
    }

    private void OnClearAllStages()
    {
        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        // Reaching OnClearAllStages is itself the completion, so no state is checked here.
        return true;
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
