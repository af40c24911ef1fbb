/*
 * Keeps the mission checkers of still-locked balls active and drops each one when its ball
 * unlocks. On Start it walks the holder's ball items, calls Init on the checker of each locked
 * ball, and registers for unlock broadcasts. When a ball unlocks, its checker is deactivated so it
 * stops listening, and it is removed from the list. On destroy, the remaining checkers are
 * deactivated.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class RewardController : SingletonDontDestroy<RewardController>
{
    /// <summary>
    /// Holds only checkers that had Init called and whose ball has not since unlocked.
    /// </summary>
    public List<IRewardChecker> checkerList = new List<IRewardChecker>();
    // Use this for initialization
    void Start()
    {
        AddAllRewardChecker();
        GameEventBroadcaster.OnUnlockItemBroadcast += OnUnlockReward;
    }

    void OnDestroy()
    {
        GameEventBroadcaster.OnUnlockItemBroadcast -= OnUnlockReward;
        checkerList.ForEach(checker =>
        {
            checker.Unactive();
        });
    }

    private void OnUnlockReward(object item)
    {
        // Unlock items that are not a BallItem are ignored.
        BallItem ballItem = item as BallItem;
        if (ballItem)
        {
            // The checker sits on the same object as the ball item, so it is looked up from the
            // item; a ball with no mission has none.
            var rewardChecker = ballItem.gameObject.GetComponent<IRewardChecker>();
            if (rewardChecker == null) return;
            rewardChecker.Unactive();
            if (checkerList.Contains(rewardChecker))
            {
                checkerList.Remove(rewardChecker);
            }
        }
    }

    private void AddAllRewardChecker()
    {
        SingletonDontDestroy<ItemHolder>.Instance.ballItems.ForEach(b =>
        {
            // Balls that are already unlocked get no Init, so their checkers never subscribe to
            // events.
            if (!SingletonDontDestroy<GameManager>.Instance.IsUnlockThisBall(b))
            {
                var rewardChecker = b.GetComponent<IRewardChecker>();
                if (rewardChecker != null)
                {
                    rewardChecker.Init();
                    checkerList.Add(rewardChecker);
                }
            }
        });
    }
}
