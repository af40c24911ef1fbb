/*
 * Level definition data: goals, description text, the ball or hoop it unlocks, and its difficulty
 * color.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour
{
    [SerializeField] public LevelInfo info;
    public string levelDetail;
    public BallItem willUnlockBall;
    public HoopItem willUnlockHoop;
    public Color difficultyColor;
}
