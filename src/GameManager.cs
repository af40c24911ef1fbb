/*
 * Keeps game-wide state: it loads the saved user info and best score when enabled, records
 * purchases and picks, and drives each round from start to end. Loading GameScene starts a round.
 * Mission done, mission failed and timeout events all lead to GameEnd, which counts the played
 * game, stops the ball and timer, and then offers a continue or shows the end popup. Balls
 * unlocked during a round are queued in unlockedItems and shown as reward popups when the end
 * popup appears.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Vexe.Runtime.Extensions;

public class GameManager : SingletonDontDestroy<GameManager>
{

    public LevelItem _levelItem;
    public LevelInfo LevelInfo { get { return _levelItem.info; } }

    public UserInfo userInfo;
    private List<BallItem> unlockedItems = new List<BallItem>();
    public int currentScore;
    public int currentStreak;
    public int bestScore;

    public bool isShowingAds;

    public void SetLevelItem(LevelItem item)
    {
        _levelItem = item;
    }

    public bool IsClassicMode() {
        // Classic mode is recognised only by the level asset's name.
        return _levelItem.name.Equals("Level_Classic");
    }

    public bool IsUnlockThisBall(BallItem item) {
        return userInfo.unlockedBalls.Contains (item.name);
    }

    public bool IsUnlockThisHoop(HoopItem item) {
        return userInfo.unlockedHoops.Contains (item.name);
    }

    /// <summary>
    /// The price is subtracted in every case, so a caller that needs the balance to stay
    /// non-negative must check first; UpdateStars then saves and broadcasts the total.
    /// </summary>
    public void BuyHoop(HoopItem item) {
        if (!IsUnlockThisHoop (item)) {
            userInfo.unlockedHoops.Add (item.name);
        }
        userInfo.stars -= item.price;
        UpdateStars (userInfo.stars);
    }

    /// <summary>
    /// A pick is ignored unless the ball is already unlocked; only then is it saved.
    /// </summary>
    public void SetPickedBall(BallItem item) {
        if (userInfo.unlockedBalls.Contains (item.name)) {
            userInfo.currentBallItemName = item.name;
            DataUtil.SaveUserInfo (userInfo);
        }
    }

    public void SetPickedHoop(HoopItem item) {
        if (userInfo.unlockedHoops.Contains (item.name)) {
            userInfo.currentHoopItemName = item.name;
            DataUtil.SaveUserInfo (userInfo);
        }
    }

    /// <summary>
    /// Replaces the star total rather than adding to it, then saves and broadcasts the new count.
    /// </summary>
    public void UpdateStars(int stars) {
        userInfo.stars = stars;
        DataUtil.SaveUserInfo (userInfo);
        GameEventBroadcaster.instance.OnChangeStars (userInfo.stars);
    }

    /// <summary>
    /// User info and best score are reloaded every time this object is enabled, before the
    /// listeners attach.
    /// </summary>
    void OnEnable()
    {
        userInfo = DataUtil.LoadUserInfo();
        bestScore = DataUtil.GetBestScore();
        AddListener();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    public void UpdateScore(int currentScore , int currentStreak) {
        this.currentScore = currentScore;
        this.currentStreak = currentStreak;

        // Only a strictly higher score is saved; e.g. best 12 and score 15 saves 15, while a score
        // of 12 writes nothing.
        if (currentScore > bestScore) {
            bestScore = currentScore;
            DataUtil.SetBestScore(bestScore);
        }
    }

    void AddListener()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        GameEventBroadcaster.OnDoneMissionBroadcast += MissionDone;
        GameEventBroadcaster.OnMissionFailedBroadcast += MissionFailed;
        GameEventBroadcaster.OnTimeOutGameEndBroadcast += TimeOut;
        GameEventBroadcaster.OnUnlockItemBroadcast += UnlockRewardSuccessfully;
    }

    void RemoveListener()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        GameEventBroadcaster.OnDoneMissionBroadcast -= MissionDone;
        GameEventBroadcaster.OnMissionFailedBroadcast -= MissionFailed;
        GameEventBroadcaster.OnTimeOutGameEndBroadcast -= TimeOut;
        GameEventBroadcaster.OnUnlockItemBroadcast -= UnlockRewardSuccessfully;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Every load of GameScene, including a retry reload, starts a new round.
        if (scene.name.Equals("GameScene"))
        {
            GameStart();
        }
    }

    /// <summary>
    /// Resets the end flag and the remaining continues from the level data; the played-games count
    /// read here is the one GameEnd increments.
    /// </summary>
    void GameStart()
    {
        isGameEnd = false;
        _continuesTime = LevelInfo.continueTimes;
        GameEventBroadcaster.instance.OnStartGame();
        _curentGamesPlayed = DataUtil.GetNumberOfPlayedGame();
    }

    private int _continuesTime;
    private int _curentGamesPlayed;
    public bool isGameEnd = false;
    PopupContinues _popupContinues;

    void MissionFailed()
    {
        GameEnd(EndGameType.MISSION_FAILED);
    }

    void TimeOut()
    {
        GameEnd(EndGameType.TIME_OUT);
    }

    void MissionDone()
    {
        // currentLevel is the level's 1-based position and nextLevel is one more, clamped to the
        // list size. With 10 levels, finishing level 10 gives 10 and 10, and the clear-all event
        // fires. A level missing from the list gives 0 and 1.
        int currentLevel = SingletonDontDestroy<LevelHolder>.instance.listLevel.IndexOf(_levelItem) + 1;
        int nextLevel = Mathf.Clamp(SingletonDontDestroy<LevelHolder>.instance.listLevel.IndexOf(_levelItem) + 2, 1, SingletonDontDestroy<LevelHolder>.instance.listLevel.Count);

        if (currentLevel == SingletonDontDestroy<LevelHolder>.instance.listLevel.Count)
        {
            GameEventBroadcaster.instance.OnClearAllStages();
        }

        Debug.Log("GameManger: <color=red> Mission Done next level is :" + nextLevel);
        // highestStage only ever rises.
        if (nextLevel > userInfo.highestStage)
        {
            userInfo.highestStage = nextLevel;
            DataUtil.SaveUserInfo(userInfo);
        }
        GameEnd(EndGameType.WIN);
    }

    int _currentGamePlayed = 0;

    void UnlockRewardSuccessfully(object item)
    {
        // The notification is shown for any item, before the BallItem check. Only a ball not yet
        // owned is recorded and queued for the reward popup.
        Singleton<SkinUnlockNotificationController>.Instance.InitBall(item as BallItem);
        Singleton<SkinUnlockNotificationController>.Instance.Show();

        BallItem ball = item as BallItem;
        if (ball == null) return;
        if (!userInfo.unlockedBalls.Contains(ball.name))
        {
            userInfo.unlockedBalls.Add(ball.name);
            unlockedItems.Add(ball);
            DataUtil.SaveUserInfo(userInfo);
        }
    }

    void GameEnd(EndGameType type)
    {
        // Yes/no popups are closed even on a repeated call, before the guard below.
        SingletonDontDestroy<PopupManager>.instance.DestroyAllPopupOfKind(new List<System.Type> { typeof(PopupYesNo) });

        // Guards against a second end in one round, such as a timeout arriving after a failed
        // mission; the played-game counter and the OnGameEnd broadcast run once an end.
        if (isGameEnd) return;
        isGameEnd = true;

        // Uses the count read at round start, so a resumed round that ends again writes the same
        // number.
        DataUtil.SetNumberOfPlayedGame(_curentGamesPlayed + 1);

        GameEventBroadcaster.instance.OnGameEnd();

        Debug.Log("<color=blue> ON GAME END </color>");

        Singleton<BallController>.Instance.Hide();
        Singleton<TimeController>.Instance.StopTimer();

        // Hides reward popups and moves to the highest unlocked stage. It then shows a full-screen
        // ad, loads the stage scene and shows that stage's info, whose confirm loads GameScene.
        System.Action next = () => {
            PopupReward[] popupRewards = GameObject.FindObjectsOfType<PopupReward>();
            popupRewards.Foreach(p => p.Hide());
            _levelItem = SingletonDontDestroy<LevelHolder>.instance.GetLevel(userInfo.highestStage);
            CheckToShowAd(() => {
                SceneUtil.LoadScene("StageScene");
                SingletonDontDestroy<PopupManager>.Instance.ShowStageInfo(_levelItem, false, () => {
                    SceneUtil.LoadScene("GameScene");
                });
            });
        };
        System.Action retry = () => {
            SceneUtil.LoadScene("GameScene");
        };

        // Classic levels show the ad before their end popup with a retry option. Other levels show
        // the end popup with a next option at once, and both paths then show queued rewards.
        System.Action ShowGameEnd = () =>
        {
            if (_levelItem.name.Equals("Level_Classic"))
            {
                CheckToShowAd(() =>
                {
                    var popupGameEndClassic = SingletonDontDestroy<PopupManager>.instance.ShowEndGameClassic(currentScore, bestScore , Singleton<StarManager>.Instance.currentGameStars);
                    popupGameEndClassic.SetRetryCallback(retry);
                    CheckToShowReward();
                });
            }
            else
            {
                var popupEndGame = SingletonDontDestroy<PopupManager>.instance.ShowEndGame(userInfo, LevelInfo, type, currentScore, currentStreak);
                popupEndGame.SetNextCallback(next);
                CheckToShowReward();
            }
        };

        // A continue costs a rewarded video. Success resumes the round, while failure shows a
        // message and then the normal end popup.
        System.Action continuesCallback = () => {
            SingletonDontDestroy<AdManager>.instance.RequestRewardVideo(GameResume, () => {
                SingletonDontDestroy<PopupManager>.instance.ShowMessage("Watch video failed", string.Empty, () => {
                    ShowGameEnd();
                });
            });
        };

        // The post-decrement tests the count before subtracting and runs even when the later
        // conditions fail. With continueTimes 1, the first loss offers a continue and the second
        // does not. Wins and offline play go straight to the end popup.
        if (_continuesTime-- > 0 && type != EndGameType.WIN && Application.internetReachability != NetworkReachability.NotReachable)
        {
            _popupContinues = SingletonDontDestroy<PopupManager>.instance.ShowContinues(ShowGameEnd, continuesCallback);
        }
        else
        {
            ShowGameEnd();
        }
    }

    void CheckToShowAd(System.Action callback = null)
    {
        SingletonDontDestroy<AdManager>.instance.ShowAdfull(callback);
    }

    void CheckToShowReward()
    {
        if (unlockedItems.Count > 0)
        {
            unlockedItems.ForEach(item => {
                SingletonDontDestroy<PopupManager>.instance.ShowReward(item);
            });
        }
        // Clearing after display means each unlock is shown once.
        unlockedItems.Clear();
    }

    void GameResume()
    {
        if (_popupContinues) _popupContinues.Hide();
        Debug.Log("Successfully get the reward added : one more life");
        // Clearing the flag lets a later loss end the round again and offer any remaining
        // continue.
        isGameEnd = false;
        Singleton<BallController>.Instance.Spawm();
        Singleton<TimeController>.Instance.ActiveTime();
    }

    public void GamePause()
    {
        // Ignored after the round ends or while a pause popup exists. Both callbacks restore time
        // scale and touch; resume also restarts the timer, and quit loads the main menu.
        if (isGameEnd) return;
        if (FindObjectOfType<PopupPause>()) return;
        SingletonDontDestroy<PopupManager>.Instance.ShowPause(() =>
        {
            Time.timeScale = 1;
            SingletonDontDestroy<UserInteractManager>.Instance.SetTouchable(true);
            Singleton<TimeController>.Instance.Resume();
        }, () =>
        {
            SingletonDontDestroy<UserInteractManager>.Instance.SetTouchable(true);
            Time.timeScale = 1;
            SceneUtil.LoadScene("MainMenuScene");
        });

        SingletonDontDestroy<UserInteractManager>.Instance.SetTouchable(false);
        Singleton<TimeController>.Instance.Pause();
        Time.timeScale = 0;
    }

    void FailedContinues()
    {
        StartCoroutine(GameEndDelayCoroutine());
    }

    IEnumerator GameEndDelayCoroutine()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// True only for a BallItem or HoopItem whose name is in the matching unlocked list; any other
    /// object gives false.
    /// </summary>
    bool IsAlreadyGetThisReward(object item)
    {
        if (item is BallItem && userInfo.unlockedBalls.Contains(((BallItem)item).name))
            return true;

        if (item is HoopItem && userInfo.unlockedHoops.Contains(((HoopItem)item).name))
            return true;

        return false;
    }
}
