/*
 * Keeps the current level's score and perfect streak and shows them on screen. On Start it takes
 * the level info from GameManager and sends it an initial score of zero. It subscribes to score
 * events only if the level sets at least one of four goals. Each score then adds its points, one
 * per basket or one per perfect, depending on the first goal set, and pushes the new total and
 * streak to GameManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ScoreController : Singleton<ScoreController>
{
    public TextMeshProUGUI scoreText;
    public Text perfectText;
    public Text scoreTypeText;
    LevelInfo _info;
    int _currentScore;
    int _currentStreak;

    void Start()
    {
        SetConfiguration(SingletonDontDestroy<GameManager>.Instance.LevelInfo);
        SingletonDontDestroy<GameManager>.Instance.UpdateScore(0, 0);
    }

    public void SetConfiguration(LevelInfo info)
    {
        _info = info;
        _currentScore = 0;
        AddListener();
    }

    void AddListener()
    {
        // OnDestroy uses the same four-goal test to guard unsubscription, so the two stay in step.
        if (_info.goalScores > 0 ||
            _info.goalScoredBalls > 0 ||
            _info.goalPerfect > 0 ||
            _info.perfectStreak > 0)
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.AddScoreListener(OnScore);
        }
    } 

    void OnDestroy()
    {
        if (_info.goalScores > 0 ||
           _info.goalScoredBalls > 0 ||
           _info.goalPerfect > 0 ||
           _info.perfectStreak > 0)
        {
            SingletonDontDestroy<GameEventBroadcaster>.Instance.RemoveScoreListener(OnScore);
        }
    }

    void OnScore(int score, bool isPerfect)
    {
        // The streak updates on every score, even one that adds nothing. For example, a
        // non-perfect basket in a perfect-goal level resets the streak to 0 with no display
        // refresh.
        _currentStreak = (isPerfect ? (_currentStreak + 1) : (0));

        // Only the first nonzero goal in this order decides scoring. With goalScores 0 and
        // goalScoredBalls 10, each basket adds one whatever its points.
        if (_info.goalScores > 0)
        {
            GainScores(score);
        }
        else if (_info.goalScoredBalls > 0)
        {
            GainScores(1);
        }
        else if (_info.goalPerfect > 0 && isPerfect)
        {
            GainScores(1);
        }
        else if (_info.perfectStreak > 0 && isPerfect)
        {
            // Perfect-streak levels count perfects the same way, and the streak itself is passed
            // to GameManager separately.
            GainScores(1);
        }
    }

    void GainScores(int score)
    {
        _currentScore += score;
        SetScore(_currentScore);
        SetPerfectText();
        SingletonDontDestroy<GameManager>.Instance.UpdateScore(_currentScore, _currentStreak);
    }

    void SetScore(int score)
    {
        scoreText.text = BasketUtil.GetScoreText(score);
    }

    void SetPerfectText()
    {
        // The text is hidden when there is no streak; a streak of 3 shows Perfect X3.
        if (_currentStreak == 0)
        {
            perfectText.gameObject.SetActive(false);
            return;
        }

        perfectText.gameObject.SetActive(true);
        perfectText.text = "Perfect X" + _currentStreak;
    }
}
