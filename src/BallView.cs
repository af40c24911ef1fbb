/*
 * Applies a skin to the ball's sprite renderer and keeps the item for later reads such as the fire
 * color.
 */
using UnityEngine;

public class BallView : MonoBehaviour {

    public SpriteRenderer ball;

    [SerializeField]
    public BallItem ballItem;

    public void SetSkin(BallItem item)
    {
        ballItem = item;
        ball.sprite = item.ball;
    }
}
