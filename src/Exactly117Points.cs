/*
 * Sums the points scored in one game and unlocks this object's ball if the game ends with exactly
 * 117. The total resets at each game start and is checked only at game end, so passing 117
 * mid-game and then scoring more does not count. Init subscribes to the score, start and end
 * events, and Unactive or destruction removes all three.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class Exactly117Points : BaseBehaviour, IRewardChecker
{
	private int score;

	public string rewardDetail = "End a game with exactly 117 points";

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
		GameEventBroadcaster.OnGameEndBroadcast += OnGameEnd;
	}

	private void RemoveListener()
	{
		SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
		GameEventBroadcaster.OnGameStartBroadcast -= OnGameStart;
		GameEventBroadcaster.OnGameEndBroadcast -= OnGameEnd;
	}

	private void OnGameStart()
	{
		// Starts at zero on each game, so points from earlier games do not count.
		score = 0;
	}

	private void OnGameEnd()
	{
		if (IsDoneMission())
		{
			SingletonDontDestroy<GameEventBroadcaster>.Instance.OnUnlockItem(gameObject.GetComponent<BallItem>());
		}
	}

	private void OnScore(int score, bool isPerfect)
	{
		// The parameter shadows the field, so this.score is the running total. For example, 100
		// then 17 gives 117.
		this.score += score;
	}

	public bool IsDoneMission()
	{
		// This is equality, not at least, so a total of 118 fails.
		return score == 117;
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
