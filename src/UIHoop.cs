/*
 * UI image version of a hoop: copies four hoop sprites from a HoopItem and tints them half-bright
 * grey when dimmed, white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHoop : MonoBehaviour
{
    public Image axle;
    public Image basket;
    public Image basketFrontNet;
    public Image basketBackNet;

    public HoopItem item;

    public void SetUp(HoopItem item)
    {
        this.item = item;
        axle.sprite = item.axle;
        basket.sprite = item.basket;
        // The front net uses the basketNetFront sprite, while HoopView uses the netFront material.
        basketFrontNet.sprite = item.basketNetFront;
        basketBackNet.sprite = item.netBack;
    }

    public void SetDim(bool flag)
    {
        axle.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
        basket.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
        basketFrontNet.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
        basketBackNet.color = flag ? new Color(0.5f, 0.5f, 0.5f, 1) : new Color(1, 1, 1, 1);
    }
}
