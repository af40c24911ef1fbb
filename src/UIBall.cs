/*
 * Shows a ball skin as a UI image, with an optional shadow, dimming and a shrink-out animation.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBall : MonoBehaviour {

    public Image ballImage;
    public Image ballShadow;

    [SerializeField]
    private BallItem _item;

    public void SetUp(BallItem item)
    {
        // A null item hides the whole object instead of clearing the image.
        if (item == null)
        {
            gameObject.SetActive(false);
            return;
        }

        _item = item;

        SetBallImage();
    }

    private void SetBallImage()
    {
        ballImage.sprite = _item.ball;
    }

    public void Hide(Action callback = null)
    {
        // The image scales to half size over START_GAME_DURATION, and the callback runs when that
        // tween completes, while the shadow fades out in half that time.
        ballImage.transform.DOScale(new Vector2(0.5f, 0.5f), Constant.START_GAME_DURATION).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
        
        if (ballShadow)
        {
            ballShadow.DOFade(0, Constant.START_GAME_DURATION/2);
        }
    }

    public void SetDim(bool flag)
    {
        ballImage.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
    }
}
