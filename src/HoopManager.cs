/*
 * Spawns one hoop at a time, switching screen sides after every goal, and turns hoop score
 * callbacks into points, streaks, sounds and statistics. Start computes the vertical spawn range
 * and reads the level info before the first spawn. Each hoop reports to OnScore, which hides it,
 * flips the side, spawns the next hoop and broadcasts the streak-based score. Crazy and moving
 * hoop types take their area from validBoundsList.
 */
using UnityEngine;
using Vexe.Runtime.Extensions;

public class HoopManager : Singleton<HoopManager>
{

    public Transform hoopHolder;
    public Transform scoreHolder;
    public RectTransform fullscreenRect;
    public CapsuleCollider ballCol;
    public GameObject hoopPrefab;
    public GameObject scorePrefab;

    public LevelInfo _levelInfo;
    public SpriteRenderer ground;

    private bool _isHoopLeftSide = false;
    private Vector2 _hoopValidYRange;

    public Bounds[] validBoundsList;

    public bool isDrawBound;

    private int _currentStreak;

    void Start()
    {
        _hoopValidYRange = CalculateValidYRange();
        _levelInfo = SingletonDontDestroy<GameManager>.Instance.LevelInfo;
        SpawnHoop();
    }

    public void SetLevelInfo(LevelInfo info)
    {
        _levelInfo = info;
    }

    void OnDrawGizmos()
    {
        if (!isDrawBound) return;
        Gizmos.color = Color.red;
        validBoundsList.Foreach(b => {
            Gizmos.DrawWireCube(b.center, b.size);
        });
    }

    Vector2 CalculateValidYRange()
    {
        // Keeps a margin of 1.5 hoop heights: the bottom limit sits that far above the ground
        // height, and the top limit that far below the screen top.
        float hoopHeight = hoopPrefab.GetComponent<SpriteRenderer>().bounds.size.y * 1.5f;

        float groundHeight = ground.bounds.size.y + hoopHeight;

        float yMin = SceneUtil.BottomWorldPoint().y + groundHeight;
        float yMax = SceneUtil.TopWorldPoint().y - hoopHeight;

        return new Vector2(yMin, yMax);
    }

    Vector3 GetHoopValidSpawnPosition()
    {
        // Normal hoops sit on the current side's screen edge at a random height in range. Crazy
        // hoops replace both coordinates with a random point inside a chosen bounds box.
        float x = _isHoopLeftSide ? SceneUtil.LeftWorldPoint().x : SceneUtil.RightWorldPoint().x;

        float y = Random.Range(_hoopValidYRange.x, _hoopValidYRange.y);

        if (_levelInfo.hoopType == HoopType.CRAZY)
        {
            Bounds bounds = GetValidCrazyHoopBounds();
            x = Random.Range(bounds.min.x, bounds.max.x);
            y = Random.Range(bounds.min.y, bounds.max.y);
        }

        return new Vector3(x, y);
    }

    Bounds GetValidCrazyHoopBounds()
    {
        // An empty list throws.
        Bounds bounds = validBoundsList[Random.Range(0, validBoundsList.Length)];

        // Listed bounds describe the right side, so the centre x is mirrored for the left; e.g.
        // centre (2, 1) becomes (-2, 1).
        return new Bounds(new Vector3(_isHoopLeftSide ? -bounds.center.x : bounds.center.x, bounds.center.y), bounds.size);
    }

    Bounds GetValidMovingHoopBounds(bool isUpDownMoving = false, bool isLeftRightMoving = false)
    {
        // Pins the bound to the current screen edge at the centre height of a random list entry.
        // Its height is that entry's height only when isUpDownMoving, and its width is 1 only when
        // isLeftRightMoving; otherwise both are 0.
        Bounds bounds = new Bounds();
        Bounds availableBound = validBoundsList[Random.Range(0, validBoundsList.Length)];
        bounds.size = new Vector3(isLeftRightMoving ? 1 : 0, isUpDownMoving ? availableBound.size.y : 0);
        bounds.center = new Vector3(_isHoopLeftSide ? SceneUtil.LeftWorldPoint().x : SceneUtil.RightWorldPoint().x, availableBound.center.y);
        return bounds;
    }

    public void SpawnHoop()
    {
        HoopController hoop = InstantiateHoop();
        hoop.transform.position = GetHoopValidSpawnPosition();
        // A negative x scale mirrors the hoop to face inward on the left side.
        hoop.transform.localScale = new Vector2(hoop.transform.localScale.x * (_isHoopLeftSide ? -1 : 1), hoop.transform.localScale.y);

        hoop.SetConfiguration(_levelInfo, OnScore);

        hoop.SetHinge(_isHoopLeftSide);

        if (_levelInfo.hoopType == HoopType.CRAZY)
        {
            // This draws a second random bound, independent of the one used for the spawn
            // position.
            hoop.SetBound(GetValidCrazyHoopBounds());
        }
        else if (_levelInfo.hoopType == HoopType.MOVING)
        {
            hoop.SetBound(GetValidMovingHoopBounds(true));
        }
        hoop.Show();
    }

    HoopController InstantiateHoop()
    {
        if (!hoopPrefab) return null;
        // Created off-screen to the right until SpawnHoop positions it; without a prefab it
        // returns null.
        GameObject instance = Instantiate(hoopPrefab, SceneUtil.RightWorldPoint() + new Vector3(5, 0), Quaternion.identity, hoopHolder);
        return instance.GetComponent<HoopController>();
    }

    void OnScore(HoopController hoop, bool isGoDown, bool isPerfect)
    {
        int score = 1;
        // A goal counts only in the expected direction: gravity types need the ball going down and
        // reverse-gravity types going up, while other controller types count either way. A
        // wrong-direction pass does nothing.
        switch (_levelInfo.controllerType)
        {
            case BallControllType.GRAVITY_RIGHT:
            case BallControllType.GRAVITY_LEFT:
                score = isGoDown ? score : -1;
                break;
            case BallControllType.REVERSE_GRAVITY_RIGHT:
            case BallControllType.REVERSE_GRAVITY_LEFT:
                score = isGoDown ? -1 : score;
                break;
        }

        if (score > 0)
        {
            // A perfect raises the streak, and a normal goal resets it to 0 before the score is
            // computed.
            if (isPerfect)
            {
                _currentStreak++;
                ShowHoopScore(hoop);
                hoop.ShowPerfectEffect();
                SingletonDontDestroy<VibrateController>.Instance.ActiveVibrate();
                DataUtil.SetNumberOfPerfects(DataUtil.GetNumberOfPerfects() + 1);
                SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.PERFECT);
            }
            else
            {
                _currentStreak = 0;
                SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.GOAL);
            }

            hoop.Hide();
            _isHoopLeftSide = !_isHoopLeftSide;
            SpawnHoop();

            // Sent after the next hoop spawns, using the streak as just updated.
            SingletonDontDestroy<GameEventBroadcaster>.Instance.OnScore(GetScoreDependOnStreak() , isPerfect);
            DataUtil.SetNumberOfScoredBasket(DataUtil.GetNumberOfScoredBasket() + 1);
        }
    }

    void ShowHoopScore(HoopController hoop)
    {
        if (!scorePrefab) return;
        GameObject go = Instantiate(scorePrefab, scoreHolder);
        var script = go.GetComponent<HoopScore>();
        script.ShowAtPosition(hoop.GetScorePosition(), _currentStreak, GetScoreDependOnStreak(), fullscreenRect);
    }

    /// <summary>
    /// Points double with each perfect in a row, capped at 8. A streak of 0 gives 1, 1 gives 2, 2
    /// gives 4, and 3 or more gives 8. E.g. a first perfect after a normal goal makes the streak 1
    /// and scores 2.
    /// </summary>
    int GetScoreDependOnStreak()
    {
        switch (_currentStreak)
        {
            case 0:
                return 1;
            case 1:
                return 2;
            case 2:
                return 4;
            default:
                return 8;
        }
    }
}
