/*
 * Wraps the ball around the screen edges horizontally. Spawn points are placed half a ball width
 * beyond the left and right camera edges. When the ball passes one, it is moved to the other at
 * the same height, with the side chosen by its horizontal velocity. Each wrap is reported to the
 * game event broadcaster.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class BallPositionLooper : BaseBehaviour {
    public GameObject ball;

    public Transform leftSpawner;
    public Transform rightSpawner;

    float _ballWidth;

    void Start () {
        _ballWidth = 0;

        if (ball != null) {
            // The width comes from the sprite's world-space bounds, so scaling the ball changes
            // the margin.
            _ballWidth += ball.GetComponent<SpriteRenderer> ().bounds.size.x;
        }

        ResetSpawnerPositionDependOnCamera();
    }

    void Update () {
        if (ball == null) {
            return;
        }

        if ((ball.transform.position.x >= rightSpawner.position.x) ||
            (ball.transform.position.x <= leftSpawner.position.x)) {
            ResetBallPosition (ball);
        }
    }

    void ResetColliderDependOnCamera() {
        Collider2D[] colliders = this.gameObject.GetComponents<BoxCollider2D>();
        if (colliders.Length != 2) {
            return;
        }

        Vector2 leftPosition = Camera.main.ScreenToWorldPoint (new Vector2 (0, Screen.height / 2f)) - new Vector3 (_ballWidth, 0);
        Vector2 rightPosition = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height / 2f)) + new Vector3 (_ballWidth, 0);

        colliders [0].offset = leftPosition - new Vector2(colliders [0].bounds.size.x / 2, 0);
        colliders [1].offset = rightPosition + new Vector2(colliders [1].bounds.size.x / 2, 0);
    }

    void ResetSpawnerPositionDependOnCamera() {
        Collider2D[] colliders = this.gameObject.GetComponents<BoxCollider2D>();
        // Spawners are repositioned only when exactly two BoxCollider2D components are present;
        // otherwise they keep their scene positions.
        if (colliders.Length != 2) {
            return;
        }

        Vector2 leftPosition = Camera.main.ScreenToWorldPoint (new Vector2 (0, Screen.height / 2f)) - new Vector3 (_ballWidth / 2, 0);
        Vector2 rightPosition = Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height / 2f)) + new Vector3 (_ballWidth / 2, 0);

        leftSpawner.transform.position = leftPosition;
        rightSpawner.transform.position = rightPosition;
    }

	void ResetBallPosition(GameObject ball) {
		Rigidbody2D ballRigidBody = ball.GetComponent<Rigidbody2D>();

        GameEventBroadcaster.Instance.OnBallCotactTheBorder(ballRigidBody.velocity.x > 0);

		if (ballRigidBody != null) {
			// Example: a ball moving right (velocity x > 0) past the right spawner reappears at
			// the left spawner's x and keeps its y.
			ball.transform.position = new Vector2(ballRigidBody.velocity.x > 0 ? leftSpawner.position.x : rightSpawner.position.x, ball.transform.position.y);
		}
	}
}
