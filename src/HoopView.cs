/*
 * Applies a hoop skin to the in-game hoop sprites and net material, gives the position where score
 * labels appear, links a capsule collider into the net cloth, and picks which of two hinge joints
 * holds the basket.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class HoopView : MonoBehaviour
{
    public Cloth cloth;

    public SpriteRenderer axle;
    public SpriteRenderer basket;
    public SpriteRenderer basketFront;
    public SpriteRenderer basketBackNet;
    public SkinnedMeshRenderer basketNet;
    public HoopItem item;
    public Transform scoreTrans;

    public void SetCapsuleColliderForCloth(CapsuleCollider col)
    {
        // Replaces the cloth's collider list with just this one capsule.
        cloth.capsuleColliders = new CapsuleCollider[] { col };
    }

    public void SetSkin(HoopItem item)
    {
        this.item = item;
        axle.sprite = item.axle;
        basket.sprite = item.basket;
        basketFront.sprite = item.basketFront;
        basketBackNet.sprite = item.netBack;
        basketNet.material = item.netFront;
    }

    public Vector3 GetScorePosition()
    {
        return scoreTrans.position;
    }

    public void SetHinge(bool isLeftHoop)
    {
        // Needs at least two HingeJoint2D components on the basket; the first is enabled for a
        // right-side hoop, the second for a left one.
        HingeJoint2D[] hinges = basket.gameObject.GetComponents<HingeJoint2D>();
        hinges[0].enabled = !isLeftHoop;
        hinges[1].enabled = isLeftHoop;
    }
}
