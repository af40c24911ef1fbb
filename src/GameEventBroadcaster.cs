/*
 * Acts as the game's event hub: components subscribe to the static events, usually in OnEnable,
 * and unsubscribe in OnDisable, while callers reach the persistent singleton instance to publish
 * through its matching methods, which log and raise the event. Because the events are static,
 * subscriptions do not depend on which broadcaster instance exists. Scores travel on a separate
 * path: a per-instance list of listeners that receive the points and whether the shot was perfect,
 * filled through AddScoreListener and emptied when the instance is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameEventBroadcaster : SingletonDontDestroy<GameEventBroadcaster>
{
	/// <summary>
	/// Each event starts with an empty delegate, so raising it never meets a null delegate even
	/// when nobody has subscribed.
	/// </summary>
	public static event Action OnUserTouchScreenBroadcast = delegate { };
	public static event Action OnBallTouchGroundBroadcast = delegate { };
	public static event Action OnTimeOutBroadcast = delegate { };
	public static event Action OnTimeOutGameEndBroadcast = delegate { };
	public static event Action OnTimeOutCancelBroadcast = delegate { };
	public static event Action OnDoneMissionBroadcast = delegate { };
	public static event Action OnMissionFailedBroadcast = delegate { };
	public static event Action OnContactTheSpineBroadcast = delegate { };
	public static event Action<object> OnUnlockItemBroadcast = delegate { };
	public static event Action OnGameStartBroadcast = delegate { };
	public static event Action OnGameEndBroadcast = delegate { };
	public static event Action OnClearAllStagesBroadcast = delegate { };
	public static event Action<bool> OnBallContactTheBorderBroadcast = delegate { };
	public static event Action<int> OnChangeStarNumberBroadcast = delegate { };
	
	/// <summary>
	/// Holds each score listener at most once, as AddScoreListener and RemoveScoreListener check
	/// for it before changing the list.
	/// </summary>
	public List<Action<int, bool>> _scoreListener = new List<Action<int, bool>>();

	
	#region --publish--

	public void OnTouchScreen()
	{
		OnUserTouchScreenBroadcast();
	}
	
	public void OnChangeStars(int finalStars)
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnChangeStars : " + finalStars);
		OnChangeStarNumberBroadcast(finalStars);
	}

	 public void OnContactTheSpine()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnContactTheSpine");
		OnContactTheSpineBroadcast();
	}
	 
	public void OnDoneMission()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnDoneMission ");
		OnDoneMissionBroadcast();
	}

	public void OnStartGame()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnStartGame ");
		if (OnGameStartBroadcast.GetInvocationList().Length > 0)
		{
			OnGameStartBroadcast();
		}
	}

	public void OnBallCotactTheBorder(bool isRightSide)
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnBallCotactTheBorder ");
		if (OnBallContactTheBorderBroadcast.GetInvocationList().Length > 0)
		{
			OnBallContactTheBorderBroadcast(isRightSide);
		}
	}
	
	public void OnGameEnd()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnGameEnd ");
		if (OnGameEndBroadcast.GetInvocationList().Length > 0)
		{
			OnGameEndBroadcast();
		}
	}
	
	public void OnClearAllStages()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnClearAllStages ");
		OnClearAllStagesBroadcast();
	}
	
	
	public void OnUnlockItem(object item)
	{
		// item must not be null, since its ToString is called for the log before the event is
		// raised.
		Debug.Log("GameEventBroadcaster--> Broadcast OnUnlockItem : <color=ograne>" + item.ToString() + "</color>");
		OnUnlockItemBroadcast(item);
	}
	
	public void OnMissionFailed()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnMissionFailed ");
		if (OnMissionFailedBroadcast.GetInvocationList().Length > 0)
		{
			OnMissionFailedBroadcast();
		}
	}
	
	public void OnBallTouchGround()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnBallTouchGround ");
		if (OnBallTouchGroundBroadcast.GetInvocationList().Length > 0)
		{
			OnBallTouchGroundBroadcast();
		}
	}
	
	public void OnTimeOut()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnTimeOut ");
		if (OnTimeOutBroadcast.GetInvocationList().Length > 0)
		{
			OnTimeOutBroadcast();
		}
	}
	
	public void OnTimeOutGameEnd()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnTimeOutGameEnd ");
		if (OnTimeOutGameEndBroadcast.GetInvocationList().Length > 0)
		{
			OnTimeOutGameEndBroadcast();
		}
	}
	
	
	public void OnTimeOutCancel()
	{
		Debug.Log("GameEventBroadcaster--> Broadcast OnTimeOutReserve ");
		if (OnTimeOutCancelBroadcast.GetInvocationList().Length > 0)
		{
			OnTimeOutCancelBroadcast();
		}
	}

	private void OnDestroy()
	{
		// Clears only the score listeners; the static event subscriptions remain after this
		// instance is gone.
		_scoreListener.Clear();
	}

	#endregion

	#region --SCORE LISTENER--

	public void AddScoreListener(Action<int, bool> listener)
	{
		// Contains compares delegates by method and target, so adding the same method of the same
		// object twice keeps one entry.
		if (!_scoreListener.Contains(listener))
		{
			_scoreListener.Add(listener);
		}
	}
	
	public void RemoveScoreListener(Action<int, bool> listener)
	{
		// With duplicates kept out by AddScoreListener, removing the one match leaves the listener
		// fully unsubscribed.
		if (_scoreListener.Contains(listener))
		{
			_scoreListener.Remove(listener);
		}
	}


	public void OnScore(int score = -1, bool isPerfect = false)
	{
		// The default of -1 makes a call with no score do nothing; 0 and up are sent, e.g.
		// OnScore(2, true) gives every listener (2, true).
		if (score < 0)
		{
			return;
		}
		Debug.Log("GameEventBroadcaster--> Broadcast OnScore : " + score);
		// Walks a copy, so a listener may remove itself while the score is broadcast (a mission
		// that unlocks its ball), and every listener present when the basket scored hears of it.
		new List<Action<int, bool>>(_scoreListener).ForEach(l =>
		{
			l.Invoke(score, isPerfect);
		});
	}
	
	#endregion
}
