/*
 * A star that animates in and out with DOTween and reports contact with the ball through a
 * callback passed to Init. Appear scales it up from zero with a spin and a fade-in. Disappear
 * fades, grows and spins it, then destroys its game object when the spin ends.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Vexe.Runtime.Types;

public class StarController : BaseBehaviour
{
    public SpriteRenderer sprite;

    const float APPEAR_TIME = 0.5f;


    System.Action<StarController> onContactWithBall;

    public void Init(Action<StarController> contactCallback)
    {
        onContactWithBall = contactCallback;
    }

    public void Appear()
    {
        // The star starts fully transparent at zero scale, so the tweens below grow it from
        // nothing.
        sprite.color = new Color(1, 1, 1, 0);
        sprite.transform.localScale = new Vector2(0, 0);
        sprite.transform.DOScale(Vector3.one, APPEAR_TIME).SetEase(Ease.OutElastic);
        sprite.transform.DORotate(new Vector3(0, 0, 360), APPEAR_TIME, RotateMode.FastBeyond360).SetEase(Ease.OutBack);
        sprite.DOFade(1, APPEAR_TIME / 2);
    }

    public void Disappear()
    {
        sprite.DOFade(0, 0.3f);
        sprite.transform.DOScale(new Vector3(2, 2), APPEAR_TIME).SetEase(Ease.OutCubic);

        sprite.transform.DORotate(new Vector3(0, 0, 360), APPEAR_TIME, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    void OnTriggerEnter2D(Collider2D col)
    {
           // Only colliders carrying a BallController trigger the callback, and nothing is called
           // until Init has set one.
           if (col.gameObject.GetComponent<BallController>() != null)
            {
                if (onContactWithBall != null)
                    onContactWithBall(this);
            }
    }
}
