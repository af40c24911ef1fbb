/*
 * Slides the banner with DOTween between its scene position and a position one background height
 * higher, taking half a second each way. Awake captures both positions, so the view must start at
 * its shown position in the scene.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SkinUnlockNotificationView : MonoBehaviour {
    public UIBall ball;
    public Image background;
    Vector3 showPos;
    Vector3 hidePos;

    private void Awake()
    {
        showPos = transform.position;
        // For example, a background rect 200 high gives a hidden position 200 higher on y.
        hidePos = showPos + new Vector3(0, background.GetComponent<RectTransform>().rect.height);
    }

    public void InitBall(BallItem item)
    {
        ball.SetUp(item);
    }

    public void Show(Action callback)
    {
        // Snapping to the start position first makes each slide run the full distance, even if the
        // previous slide was cut short.
        transform.position = hidePos;
        transform.DOMove(showPos, 0.5f).SetEase(Ease.OutBack).OnComplete(()=> {
            if (callback != null)
                callback();
        });
    }

    public void Hide(Action callback)
    {
        transform.position = showPos;
        transform.DOMove(hidePos, 0.5f).SetEase(Ease.InBack).OnComplete(() => {
            if (callback != null)
                callback();
        });
    }
}
