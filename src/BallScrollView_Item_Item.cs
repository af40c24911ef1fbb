/*
 * One ball cell in a row: it records its ball, reads from the user info whether the ball is
 * unlocked and whether it is the current ball, dims locked balls, and forwards taps to the
 * callback given at setup.
 */
using System;
using UnityEngine;

public class BallScrollView_Item_Item : MonoBehaviour
{
    public UIBall ball;
    public GameObject pickedMark;
    private Action<BallScrollView_Item_Item> touchItemCallback;
    public BallItem ballItem;
    public bool isUnlocked;

    public void SetUp(BallItem item = null, Action<BallScrollView_Item_Item> callback = null)
    {
        touchItemCallback = callback;
        // A null ball hides this cell and skips the rest of setup.
        if (item == null)
        {
            gameObject.SetActive(false);
            return;
        }

        ballItem = item;
        isUnlocked = SingletonDontDestroy<GameManager>.Instance.userInfo.unlockedBalls.Contains(item.name);
        ball.SetDim(!isUnlocked);
        SetPicked(SingletonDontDestroy<GameManager>.Instance.userInfo.currentBallItemName.Equals(item.name));
        ball.SetUp(item);
    }

    public void SetPicked(bool flag)
    {
        // Locked balls never show the picked mark, even when asked to.
        if (isUnlocked)
        {
            pickedMark.SetActive(flag);
        }
        else
        {
            pickedMark.SetActive(false);
        }
    }

    public void OnTouchItem()
    {
        if (touchItemCallback != null)
        {
            touchItemCallback(this);
        }
    }
}
