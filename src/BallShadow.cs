/*
 * Keeps a shadow under the ball on a fixed horizontal line, shrinks it as the ball rises, and
 * hides it while the ball is inactive.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {

    public BallController ball;

    private float _distanceFromTop;

	// Use this for initialization
	void Start () {
        _distanceFromTop = Mathf.Abs(SceneUtil.TopWorldPoint().y - SceneUtil.BottomWorldPoint().y) - Mathf.Abs(SceneUtil.BottomWorldPoint().y - transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {

        if (!ball) {
            return;
        }

        GetComponent<SpriteRenderer>().enabled = ball.gameObject.activeInHierarchy;

        transform.position = new Vector3(ball.transform.position.x ,transform.position.y);

        var distanceFromBall = ball.transform.position.y - transform.position.y;

        // _distanceFromTop is the gap from the shadow to the top of the screen, so a ball at the
        // top edge gives 1 − 0.5 = 0.5, the smallest allowed scale.
        var scale = Mathf.Clamp(1 - 0.5f * distanceFromBall / _distanceFromTop, 0.5f, 1f);

        transform.localScale = new Vector2(scale, scale);
	}
}
