/*
 * Holds one ball skin's data: its sprite, fire-effect color and a text string.
 */
using UnityEngine;

public class BallItem : MonoBehaviour {

    public Sprite ball;
    public Color fireColor;
    public string notiString;
}
