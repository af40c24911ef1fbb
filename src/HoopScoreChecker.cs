/*
 * Trigger zone that decides whether a ball passed through a hoop and whether the pass counts as
 * perfect. On entry it records which side the ball came from plus its speed and velocity; on exit,
 * only when the ball leaves on the opposite side, it calls the stored callback with the direction
 * and a perfect flag. SetTriggerCallback must run before a ball exits the zone.
 */
using System;
using UnityEngine;

public class HoopScoreChecker : MonoBehaviour
{
    private Action<bool, bool> OnBallTriggerCallback;

    private float inVelocity;
    private float atLeastInVelocity = 5f;
    private bool _isBallGoingDown = true;
    private Vector3 inVelocityVec = Vector3.zero;

    public void SetTriggerCallback(Action<bool, bool> callback)
    {
        OnBallTriggerCallback = callback;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();
            // True when the ball enters from above the trigger.
            _isBallGoingDown = transform.position.y < collision.transform.position.y;

            inVelocity = Mathf.Sqrt(rb.velocity.x * rb.velocity.x + rb.velocity.y * rb.velocity.y);
            inVelocityVec = rb.velocity;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            // Passes only when the exit side is opposite the entry side, so a ball that pops back
            // out the way it came reports nothing.
            if (_isBallGoingDown == collision.transform.position.y < transform.position.y)
            {
                Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();
                float outVelocity = Mathf.Sqrt(rb.velocity.x * rb.velocity.x + rb.velocity.y * rb.velocity.y);
                Debug.Log(gameObject.name + "OnBallTriggerCallback");
                // Perfect needs a fast enough pass and an unchanged sign of vertical velocity
                // between entry and exit; e.g. entering at 15 and leaving at 13 meets the first
                // test, since 13 exceeds 12.
                OnBallTriggerCallback(_isBallGoingDown, (
                                         IsEnoughtSpeedToPerfect(inVelocity, outVelocity) ||
                                         IsDoNotTouchTheBasket(inVelocity, outVelocity)
                                     ) && (inVelocityVec.y > 0) == (rb.velocity.y > 0)
                );
            }
        }
    }

    bool IsEnoughtSpeedToPerfect(float inVec, float outVec)
    {
        // Fast entry above 13 that loses less than 3 of its speed on the way out.
        return inVec > 13f && outVec > inVec - 3f;
    }

    bool IsDoNotTouchTheBasket(float inVec, float outVec)
    {
        // Any entry above 5 where the ball leaves faster than it came in.
        return inVec > atLeastInVelocity && outVec > inVec;
    }
}
