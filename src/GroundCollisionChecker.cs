/*
 * Reports the ball touching this ground to the broadcaster: on each hit, and at time-out if the
 * ball already rests on it, since resting raises no new collision.
 */
using UnityEngine;

public class GroundCollisionChecker : MonoBehaviour
{
    private void OnEnable()
    {
        GameEventBroadcaster.OnTimeOutBroadcast += OnTimeOut;
    }

    private void OnDisable()
    {
        GameEventBroadcaster.OnTimeOutBroadcast -= OnTimeOut;
    }

    void OnTimeOut()
    {
        if (gameObject.GetComponent<BoxCollider2D>().IsTouching(Singleton<BallController>.Instance.circle2D))
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnBallTouchGround();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            // Only impacts faster than 4 units per second play the bounce sound, so a hit at 3 is
            // silent, but the ground touch is still broadcast.
            if (collision.relativeVelocity.magnitude > 4)
            {
                SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.BOUNCE);
            }
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnBallTouchGround();
        }
    }
}
