/*
 * Unlocks this object's ball once the stored played-game count reaches 300. DataUtil owns the
 * count, and this class only rereads it at Init and at each game end. It therefore relies on that
 * count being updated before the game-end broadcast reaches it. Progress is the stored count over
 * 300, so 150 games gives 0.5.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Play300Games : BaseBehaviour, IRewardChecker
{
    private int _currentPlayedGames;

    public string rewardDetail = "Play 300 games";

    public void Init()
    {
        AddListener();
        _currentPlayedGames = DataUtil.GetNumberOfPlayedGame();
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
        GameEventBroadcaster.OnGameEndBroadcast += OnGameEnd;
    }

    private void RemoveListener()
    {
        GameEventBroadcaster.OnGameEndBroadcast -= OnGameEnd;
    }

    private void OnGameEnd()
    {
        // The count is reread rather than incremented here, so the stored value stays the only
        // source.
        _currentPlayedGames = DataUtil.GetNumberOfPlayedGame();
        if (IsDoneMission())
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
        }
    }

    public bool IsDoneMission()
    {
        return _currentPlayedGames >= 300;
    }

    public float GetProgressRatio()
    {
        return DataUtil.GetNumberOfPlayedGame() / 300.0f;
    }

    public int GetCurrentProgress()
    {
        return DataUtil.GetNumberOfPlayedGame();
    }

    public int GetMissionGoal()
    {
        return 300;
    }
}
