/*
 * Drives a 2D rope that holds the ball, using a fixed joint on the rope body connected to the
 * ball's rigidbody. Each physics step pushes the rope along its own velocity, which amplifies its
 * swing. Reset puts the anchor upright, hangs the rope and the ball anchor below it by the
 * sprite's height, then tilts the anchor to the start angle. Cutting the rope releases the joint,
 * stops the anchor and hides both objects.
 */
using UnityEngine;

public class RopeController : Singleton<RopeController>
{
    public GameObject ropeAnchor;
    public Transform ballAnchorTrans;
    public GameObject rope;

    private FixedJoint2D ropeFJ;
    private Rigidbody2D ropeRG;
    /// <summary>
    /// Z angle in degrees, applied to the anchor as the last step of Reset.
    /// </summary>
    public float startRoration = -85;

    /// <summary>
    /// Multiplier on the rope's velocity, added as force each physics step. For example, velocity
    /// (2,0) adds force (10,0).
    /// </summary>
    float _ropeForce = 5;
	// Use this for initialization
	void Start ()
    {
        ropeFJ = rope.GetComponent<FixedJoint2D>();
        ropeRG = rope.GetComponent<Rigidbody2D>();
	}

    void FixedUpdate()
    {
        MovingTheRope();
    }

    void MovingTheRope()
    {
        if (!rope)
            return;

        ropeRG.AddForce(ropeRG.velocity * _ropeForce);
    }

    public void Reset()
    {
        // Positions are set while the anchor is upright so the offsets below point straight down,
        // and the tilt is applied last.
        ropeAnchor.transform.localEulerAngles = Vector3.zero;
        var spriteRender = rope.GetComponent<SpriteRenderer>();
        // Half the sprite height puts the rope's centre midway down. For example, a height of 4
        // places it 2 units below the anchor.
        var ropeOffsetPosition = new Vector3(0, -spriteRender.bounds.size.y / 2);
        rope.transform.position = new Vector3(ropeAnchor.transform.position.x + ropeOffsetPosition.x,
            ropeAnchor.transform.position.y + ropeOffsetPosition.y);

        // The ball anchor sits a full sprite height below the anchor, at the rope's lower end.
        ballAnchorTrans.position = new Vector3(ropeAnchor.transform.position.x, ropeAnchor.transform.position.y - spriteRender.bounds.size.y);

        ropeAnchor.transform.localEulerAngles = new Vector3(0, 0, startRoration);
    }

    Vector3 GetBallAnchorPosition()
    {
        // Falls back to the world origin when no ball anchor is set.
        if (!ballAnchorTrans)
            return Vector3.zero;
        return ballAnchorTrans.transform.position;
    }

    public void AttachBall(BallController ball)
    {
        // The ball is moved onto the anchor and then connected to the joint, so the rope holds it
        // at that point.
        ball.transform.position = GetBallAnchorPosition();
        ropeFJ.connectedBody = ball.gameObject.GetComponent<Rigidbody2D>();
    }

    public void DettachBall()
    {
        ropeFJ.connectedBody = null;
    }

    public void CutTheRope()
    {
        DettachBall();
        ropeAnchor.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        Hide();
    }

    public void Show()
    {
        ropeAnchor.SetActive(true);
        rope.SetActive(true);
    }

    public void Hide()
    {
        ropeAnchor.SetActive(false);
        rope.SetActive(false);
    }
}
