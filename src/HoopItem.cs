/*
 * Holds the sprites, net material and price of one hoop skin.
 */
using UnityEngine;

public class HoopItem : MonoBehaviour
{
    public Sprite axle, basket, basketFront, netBack, basketNetFront;
    public Material netFront;
    public Sprite adverBackground;
    public int price = 300;
}
