/*
 * Shows the unlock banner for a ball. InitBall sets the ball picture, and Show slides the view in
 * and schedules Hide after 2 seconds. Hide slides the view out and deactivates it after running
 * the callback.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SkinUnlockNotificationController : Singleton<SkinUnlockNotificationController> {
    public SkinUnlockNotificationView view;

    public void InitBall(BallItem item)
    {
        view.InitBall(item);
    }

    public void Show(Action callback = null)
    {
        view.gameObject.SetActive(true);
        view.Show(callback);
        // The automatic Hide passes no callback, so Show's callback fires only when the view
        // arrives.
        DOVirtual.DelayedCall(2f, () => Hide());
    }

    public void Hide(Action callback = null)
    {
        view.Hide(() =>
        {
            if (callback != null)
                callback();
            view.gameObject.SetActive(false);
        });
    }
}
