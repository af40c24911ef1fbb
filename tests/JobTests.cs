/*
 * Drives each player-facing job end to end through a Session. A Session boots the game, optionally
 * from a saved profile. Each test then feeds it commands (click, wait, tap, drag, back, pause,
 * network), baskets, Stage jumps or raw touches. Finally it inspects the active scene, the open
 * popups, the Show text dump, the log and the saved data. The waits between commands are in
 * seconds of game time, and they give scene loads and popup animations time to end before the next
 * check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One short test for each job of the game, played through the player's typed commands.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Saved profile at highest stage 13 with 15 stars, so Stage can open any level.
        /// </summary>
        static readonly string AllStages = Session.SavedProfile(13, 15);

        /// <summary>
        /// Reads the active scene's name afresh on each use.
        /// </summary>
        static string Scene => SceneManager.GetActiveScene().name;

        [Fact]
        public void StartShowsTheMainMenuWithANewProfile()
        {
            // A session without saved JSON starts from a new profile.
            using var s = new Session();
            string shown = s.Show();
            Assert.Contains("scene: MainMenuScene", shown);
            Assert.Contains("banner: shown", shown);
            Assert.Contains("image BallProgress: ProgressBar fill 0.07", shown);
            Assert.Contains("image BallImage: Ball_Default", shown);
            Assert.Contains("profile: stars 0, highest stage 1, ball Ball_Default, hoop Hoop_Blue", shown);
            // The title is checked again after one second, once its reveal has reached full fill
            // and alpha.
            s.Run("wait 1");
            Assert.Contains("image Title: Title fill 1.00 alpha 1.00", s.Show());
        }

        [Fact]
        public void SettingsShowAndSaveMusicAndVibrate()
        {
            using var s = new Session();
            s.Run("click Settings", "wait 0.5");
            Assert.Equal(new[] { "PopupSettings" }, s.Popups);
            Assert.Contains("toggle Music: on", s.Show());
            // Music and Vibrate each flip from on to off, and Home closes the settings popup.
            s.Run("click Music", "click Vibrate", "click Home", "wait 0.5");
            Assert.Empty(s.Popups);
            Assert.False(DataUtil.GetMusic());
            Assert.False(DataUtil.GetVibrate());
            // Clicking Stage plays the Bounce sound, which the log must show at volume 0 now that
            // music is off. The saved music key must hold 0.
            s.Run("click Stage");
            Assert.Contains("play Bounce at volume 0", s.Log.ToString());
            Assert.Contains("\"music_save_key\":0", s.Saved());
        }

        [Fact]
        public void RatingAndMoreGamesOpenTheStore()
        {
            using var s = new Session();
            // Both store links are checked through the Application.OpenURL lines in the log.
            s.Run("click Rating", "click MoreGames");
            Assert.Contains("Application.OpenURL: " + Constant.RATING_URL, s.Log.ToString());
            Assert.Contains("Application.OpenURL: " + Constant.MOREGAME_URL, s.Log.ToString());
        }

        [Fact]
        public void ClassicRoundScoresStreaksAndStars()
        {
            using var s = new Session();
            // At 0.2 seconds, before the game scene loads, the menu ball's image must still be
            // scaled below 1.
            s.Run("click Classic", "wait 0.2");
            Assert.True(Object.FindObjectOfType<UIBall>().ballImage.transform.localScale.x < 1);
            s.Run("wait 3");
            Assert.Equal("GameScene", Scene);
            // The first hoop stands on the right, so a tap must throw the ball up and to the
            // right.
            Assert.True(Object.FindObjectOfType<HoopController>().transform.position.x > 0);
            s.Run("tap", "wait 0.1");
            Assert.True(BallController.Instance.rigid2D.velocity.x > 0 && BallController.Instance.rigid2D.velocity.y > 0);

            s.Basket(false);
            // After a basket, the next hoop appears on the left side.
            Assert.True(Object.FindObjectsOfType<HoopController>().Last().transform.position.x < 0);
            s.Basket(true).Basket(true).Basket(true).Basket(true);
            // Plain basket 1, then perfects worth 2, 4, 8 and 8, because the perfect value doubles
            // each streak step and stops at 8. That makes 23, which is also saved as the best
            // score.
            Assert.Equal(BasketUtil.GetScoreText(1 + 2 + 4 + 8 + 8), ScoreController.Instance.scoreText.text);
            string shown = s.Show();
            Assert.Contains("text Perfect: Perfect X4", shown);
            Assert.Contains("text Streak: SUPER", shown);
            Assert.Contains("text Points: +8", shown);
            Assert.Equal(23, DataUtil.GetBestScore());

            BallController ball = BallController.Instance;
            // At x 3.5 and moving right, the ball passes the screen edge. Within 0.1 seconds it
            // must reappear past -2.8 on the left, with its shadow on the same x to two decimals.
            ball.transform.position = new Vector3(3.5f, 0);
            ball.rigid2D.velocity = new Vector2(1, 0);
            s.Run("wait 0.1");
            Assert.True(ball.transform.position.x < -2.8f);
            Assert.Equal(ball.transform.position.x, Object.FindObjectOfType<BallShadow>().transform.position.x, 2);

            s.Run("wait 4");
            StarController star = Object.FindObjectOfType<StarController>();
            ball.transform.position = star.transform.position;
            s.Run("wait 0.1");
            Assert.Equal(1, s.Profile.stars);
            Assert.Contains("\\u0022stars\\u0022:1", s.Saved());
        }
    
        [Fact]
        public void ClassicEndOffersAContinueThenTheEndPopup()
        {
            using var s = new Session();
            // 3 seconds to enter the round, then 11 for the timer to run out, after which the
            // continue offer is the only popup.
            s.Run("click Classic", "wait 3", "wait 11");
            Assert.Equal(new[] { "PopupContinues" }, s.Popups);
            // OK plays the continue video. Afterwards the ball is back at the origin and the timer
            // bar is full again.
            s.Run("click OK", "wait 5.5");
            Assert.Empty(s.Popups);
            Assert.Equal(Vector3.zero, BallController.Instance.transform.position);
            Assert.Equal(1f, TimeController.Instance.timeImage.fillAmount, 1);
            // The second timeout ends the game with no new offer. With no basket scored, the end
            // popup's best score is 0.
            s.Run("wait 11", "wait 2");
            Assert.Equal(new[] { "PopupGameEndClassic" }, s.Popups);
            Assert.Contains("text Best: " + BasketUtil.GetScoreText(0), s.Show());
            s.Run("click Retry", "wait 0.5");
            Assert.Empty(s.Popups);
            Assert.Equal("GameScene", Scene);
            // Retry reloads the game scene with the end flag cleared.
            Assert.False(GameManager.Instance.isGameEnd);

            s.Run("wait 12");
            PopupContinues offer = Object.FindObjectOfType<PopupContinues>();
            while (offer.transform.localScale.x == 1) s.Run("wait 0.02");
            // OK is clicked only after the offer's scale has moved off 1, and the end popup must
            // still follow within 3 seconds.
            s.Run("click OK", "wait 3");
            Assert.Equal(new[] { "PopupGameEndClassic" }, s.Popups);
        }

        [Fact]
        public void StageSelectPagesLocksAndInfo()
        {
            using var s = new Session();
            s.Run("click Stage", "wait 1");
            var scroll = Object.FindObjectOfType<StageScrollView>();
            // Thirteen stage slots are spread over two pages, each page with one dot.
            Assert.Equal(2, scroll.itemList.Count);
            Assert.Equal(2, scroll.dotList.Count);
            var slots = Object.FindObjectsOfType<StageScrollView_Item_Item>();
            Assert.Equal(13, slots.Length);
            // Stage 1 is open and takes its difficulty colour, while the locked stage 2 shows the
            // disable colour.
            Assert.Equal(s.Player.Data.stages[0].difficultyColor, slots[0].stageBackground.color);
            Assert.Equal(slots[1].disableColor, slots[1].stageBackground.color);
            // Only stages 4 and 6 show a reward mark. These are the levels RuleTests gets from
            // GetLevelOfBall for Ball_Chain10 and GetLevelOfHoop for Hoop_Red.
            Assert.Equal(new[] { "4", "6" }, slots.Where(x => x.rewardObj.activeSelf).Select(x => x.stageText.text));
            Assert.Contains("text DoneStages: 1/13", s.Show());

            // A raw touch starts at screen centre, moves 300 pixels left and is then cancelled,
            // one frame per phase. The view must still settle on the second page.
            foreach (var (phase, dx) in new[] { (TouchPhase.Began, 0f), (TouchPhase.Moved, -300f), (TouchPhase.Canceled, -300f) })
            {
                EngineHost.Touch(phase, new Vector2(Screen.width / 2f + dx, Screen.height / 2f));
                s.Player.Frames(1);
            }
            Assert.True(scroll.dotList[1].activeObj.activeSelf);
            s.Run("drag right", "wait 1");
            Assert.True(scroll.dotList[0].activeObj.activeSelf);
            // Extra drags past the last or first page keep the view on that end page, with its
            // item snapped to the stage holder.
            s.Run("drag left", "drag left", "wait 1");
            Assert.True(scroll.dotList[1].activeObj.activeSelf);
            Assert.Equal(scroll.stageHolder.position, scroll.itemList[1].transform.position);
            s.Run("drag right", "drag right", "drag right", "wait 1");
            Assert.True(scroll.dotList[0].activeObj.activeSelf);
            Assert.Equal(scroll.stageHolder.position, scroll.itemList[0].transform.position);

            // Locked stage 2 opens its info with Play disabled. Open stage 1 shows its goal and
            // loads Level_1.
            s.Run("click 2", "wait 0.5");
            Assert.Contains("Play (disabled)", s.Show());
            s.Run("click Cancel", "wait 0.5", "click 1", "wait 0.5");
            Assert.Contains("text Detail: Score 1 basket", s.Show());
            s.Run("click Play", "wait 3");
            Assert.Equal("GameScene", Scene);
            Assert.Equal("Level_1", GameManager.Instance._levelItem.name);
        }

        [Fact]
        public void StageRoundWonAdvancesToTheNextStage()
        {
            using var s = new Session();
            // Stage 1's goal is one basket, so a single basket wins it and raises the highest
            // stage to 2.
            s.Run("click Stage", "click 1", "click Play", "wait 3");
            s.Basket(false);
            Assert.Equal(2, s.Profile.highestStage);
            Assert.Equal("Title_StageClear", Object.FindObjectOfType<PopupEndGame>().titleImage.sprite.name);
            // After the clear, the game returns to stage select with the next stage's info already
            // open.
            s.Run("wait 3", "wait 2.5");
            Assert.Equal("StageScene", Scene);
            Assert.Equal(new[] { "PopupStageInfo" }, s.Popups);
            Assert.Contains("text Detail: Score 3 points in 30 s", s.Show());
        }
    
        [Fact]
        public void BallControlsAndHoopMotionsFollowTheStage()
        {
            using var s = new Session(AllStages);
            // Reads BallController.Instance on every call, so it follows the ball of whichever
            // stage was opened last.
            Rigidbody2D Body() => BallController.Instance.rigid2D;

            // Each stage sets the tap direction. Stage 3 throws left and up; stage 9 flips gravity
            // and throws right and down; stage 10 throws left and down; stage 8 throws straight up
            // first and to the right on the next tap.
            s.Stage(3).Run("wait 0.5", "tap");
            Assert.True(Body().velocity.x < 0 && Body().velocity.y > 0);
            s.Stage(9).Run("wait 0.5", "tap");
            Assert.True(Body().gravityScale < 0 && Body().velocity.x > 0 && Body().velocity.y < 0);
            s.Stage(10).Run("wait 0.5", "tap");
            Assert.True(Body().velocity.x < 0 && Body().velocity.y < 0);
            s.Stage(8).Run("wait 0.5", "tap");
            Assert.True(Body().velocity.x == 0 && Body().velocity.y > 0);
            s.Run("tap");
            Assert.True(Body().velocity.x > 0);

            // Stage 5's hoop moves by itself but stays inside its non-empty bound, allowing 0.01
            // of slack on x.
            s.Stage(5).Run("wait 1");
            HoopController crazy = Object.FindObjectOfType<HoopController>();
            Vector3 first = crazy.transform.position;
            s.Run("wait 1");
            Assert.NotEqual(first, crazy.transform.position);
            Assert.True(crazy._bound.size.x > 0 && crazy.transform.position.x >= crazy._bound.min.x - 0.01f && crazy.transform.position.x <= crazy._bound.max.x + 0.01f);

            // Stage 6's hoop moves up or down while staying on the right screen edge.
            s.Stage(6).Run("wait 1");
            HoopController moving = Object.FindObjectOfType<HoopController>();
            float y = moving.transform.position.y;
            s.Run("wait 0.4");
            Assert.NotEqual(y, moving.transform.position.y, 2);
            Assert.Equal(SceneUtil.RightWorldPoint().x, moving.transform.position.x, 2);

            // Stage 11 places its pines exactly at the left and right screen edges.
            s.Stage(11).Run("wait 1");
            PineController pines = Object.FindObjectOfType<PineController>();
            Assert.Equal(SceneUtil.LeftWorldPoint().x, pines.left.transform.position.x, 2);
            Assert.Equal(SceneUtil.RightWorldPoint().x, pines.right.transform.position.x, 2);

            // Stage 7 holds the ball at the rope anchor. A tap releases it, and within 1.5 seconds
            // the rope is gone and the round has ended.
            s.Stage(7).Run("wait 0.5");
            Assert.Equal(RopeController.Instance.ballAnchorTrans.position, BallController.Instance.transform.position);
            s.Run("tap", "wait 1.5");
            Assert.False(RopeController.Instance.rope.activeSelf);
            Assert.Equal(new[] { "PopupEndGame" }, s.Popups);
        }
    
        [Fact]
        public void PauseFreezesTheRoundAndExitAsks()
        {
            using var s = new Session();
            // After pause and then resume, the pause popup is still open and time scale stays 0.
            s.Run("click Classic", "wait 3", "pause", "resume");
            Assert.Equal(new[] { "PopupPause" }, s.Popups);
            Assert.Equal(0, Time.timeScale);
            Vector3 at = BallController.Instance.transform.position;
            float fill = TimeController.Instance.timeImage.fillAmount;
            // While paused, neither a tap nor a second of waiting moves the ball or the timer bar.
            s.Run("tap", "wait 1");
            Assert.Equal(at, BallController.Instance.transform.position);
            Assert.Equal(fill, TimeController.Instance.timeImage.fillAmount);
            // Resume restarts time, so the bar drains below its paused value.
            s.Run("click Resume", "wait 0.5");
            Assert.Empty(s.Popups);
            Assert.Equal(1, Time.timeScale);
            Assert.True(TimeController.Instance.timeImage.fillAmount < fill);

            // Home from the pause popup loads the menu with time scale back at 1.
            s.Run("click Pause", "click Home", "wait 0.5");
            Assert.Equal("MainMenuScene", Scene);
            Assert.Equal(1, Time.timeScale);

            // Exit asks for confirmation. Cancel keeps the round, and OK leaves to the main menu.
            s.Run("click Classic", "wait 3", "click Exit", "wait 0.3");
            Assert.Contains("text Message: Do you want to exit ?", s.Show());
            s.Run("click Cancel", "wait 0.5");
            Assert.Empty(s.Popups);
            Assert.Equal("GameScene", Scene);
            s.Run("click Exit", "click OK", "wait 0.5");
            Assert.Equal("MainMenuScene", Scene);
        }

        [Fact]
        public void BackClicksTheNewestBackButtonOrAsksToQuit()
        {
            using var s = new Session();
            // Back presses the newest back button, so in stage select it returns to the menu. On
            // the menu it asks to quit, a second back closes that prompt, and OK on the prompt
            // quits the player.
            s.Run("click Stage", "back", "wait 0.1");
            Assert.Equal("MainMenuScene", Scene);
            s.Run("back", "wait 0.3");
            Assert.Contains("text Message: Quit Application ?", s.Show());
            s.Run("back", "wait 0.5");
            Assert.Empty(s.Popups);
            s.Run("back", "click OK", "wait 0.5");
            Assert.True(s.Player.IsQuit);
        }

        [Fact]
        public void InventoryPicksBallsAndBuysHoops()
        {
            // Profile at stage 1 with 15 stars and Ball_Chain10 unlocked besides the default ball.
            using var s = new Session(Session.SavedProfile(1, 15, "Ball_Chain10"));
            s.Run("click Balls", "wait 0.1");
            Assert.Equal("InventoryScene", Scene);
            Assert.Equal(3 / 17f, Object.FindObjectOfType<UIInventoryView>().progresbar.fillAmount, 3);
            Assert.Equal(1400 - 150, Object.FindObjectOfType<BallScrollView>().GetComponent<RectTransform>().sizeDelta.y);
            Assert.Contains("text Count: " + BasketUtil.GetScoreText(15), s.Show());
            var slots = Object.FindObjectsOfType<BallScrollView_Item_Item>();
            // There are 14 ball slots in 5 rows. The picked mark starts on the default ball, and a
            // locked ball's image is dimmed to red 0.5.
            Assert.Equal(14, slots.Length);
            Assert.Equal(5, Object.FindObjectsOfType<BallScrollView_Item>().Length);
            Assert.True(slots[0].pickedMark.activeSelf);
            Assert.Equal(0.5f, slots[2].ball.ballImage.color.r);

            // Clicking an unlocked ball moves the picked mark to it and saves it as current.
            // Clicking a locked ball opens its mission and progress instead.
            s.Run("click Ball_Chain10");
            Assert.True(slots[1].pickedMark.activeSelf && !slots[0].pickedMark.activeSelf);
            Assert.Equal("Ball_Chain10", s.Profile.currentBallItemName);
            s.Run("click Ball_Chain20", "wait 0.3");
            string info = s.Show();
            Assert.Contains("text Mission: Chain 20 perfects", info);
            Assert.Contains("text Progress: 0/20", info);
            s.Run("click OK", "wait 0.5", "click HoopsTab");
            Assert.False(Object.FindObjectOfType<BallScrollView>().view.activeSelf);
            Assert.True(Object.FindObjectOfType<HoopScrollView>().view.activeSelf);

            // Hoop_Red costs 10 stars, so OK buys it and leaves 15 - 10 = 5. Hoop_Gold is then out
            // of reach and only a message appears. Clicking the owned Hoop_Red picks it.
            s.Run("click Hoop_Red", "wait 0.3");
            Assert.Contains("text Message: Unlock with <color=orange>10</color> Stars", s.Show());
            s.Run("click OK", "wait 0.5");
            Assert.Equal(5, s.Profile.stars);
            Assert.Contains("Hoop_Red", s.Profile.unlockedHoops);
            Assert.Contains("text Count: " + BasketUtil.GetScoreText(5), s.Show());
            s.Run("click Hoop_Gold", "wait 0.3");
            Assert.Contains("text Message: You do not have enought stars", s.Show());
            s.Run("click OK", "wait 0.5", "click Hoop_Red");
            Assert.Equal("Hoop_Red", s.Profile.currentHoopItemName);

            // The rewarded video adds 10 stars, taking the count from 5 to 15.
            s.Run("click WatchVideo", "wait 5.5");
            Assert.Equal(15, s.Profile.stars);
            // Try on the locked Ball_Chain20 starts a game, but the ball in play is still the
            // picked Ball_Chain10.
            s.Run("click BallsTab", "click Ball_Chain20", "wait 0.3", "click Try", "wait 0.5");
            Assert.Equal("GameScene", Scene);
            Assert.Equal("Ball_Chain10", BallController.Instance.view.ballItem.name);
        }

        [Fact]
        public void AMissionUnlocksItsBallWithNoticeAndRewardPopup()
        {
            // With 99 games saved, the end of this round completes the games mission and unlocks
            // Ball_100Games.
            using var s = new Session("{\"ints\":{\"number_of_played_game_key\":99}}");
            s.Run("click Classic", "wait 3", "wait 11");
            Assert.Contains("Ball_100Games", s.Profile.unlockedBalls);
            var notice = Object.FindObjectOfType<SkinUnlockNotificationView>();
            Assert.Equal("Ball_100Games", notice.ball.ballImage.sprite.name);
            // The unlock notice hides itself within 2.6 seconds.
            s.Run("wait 2.6");
            Assert.False(notice.gameObject.activeSelf);
            s.Run("click Skip", "wait 2.5");
            // OrderBy makes the check ignore the order in which the popup list returns the two
            // popups.
            Assert.Equal(new[] { "PopupGameEndClassic", "PopupReward" }, s.Popups.OrderBy(p => p));
            Assert.Contains("text Mission: Play 100 games", s.Show());
            Assert.Contains("play Reward", s.Log.ToString());
            s.Run("click Get", "wait 0.5");
            Assert.Equal(new[] { "PopupGameEndClassic" }, s.Popups);
        }

        [Fact]
        public void AdsGoOnAtOnceWithoutNetworkAndFailedVideosSaySo()
        {
            // Without a network the banner stays hidden, and the game scene loads within 0.6
            // seconds.
            using var s = new Session(network: false);
            Assert.Contains("banner: hidden", s.Show());
            s.Run("click Classic", "wait 0.6");
            Assert.Equal("GameScene", Scene);
            // With the network back on, the continue video still fails and a message says so, and
            // OK then leads to the end popup.
            s.Run("network on", "wait 11");
            s.Run("click OK", "wait 0.5");
            Assert.Contains("text Message: Watch video failed", s.Show());
            s.Run("click OK", "wait 0.5");
            Assert.Equal(new[] { "PopupGameEndClassic" }, s.Popups);
            // A video left with back after a second also fails and adds no stars.
            s.Run("click Video", "wait 1", "back", "wait 0.5");
            Assert.Contains("text Message: Watch video failed", s.Show());
            Assert.Equal(0, s.Profile.stars);
            s.Run("click OK", "click Home", "wait 3");
            Assert.Equal("MainMenuScene", Scene);

            // After a new application identifier and a reboot, entering a game must still take no
            // longer than 0.6 seconds.
            EngineHost.ApplicationIdentifier = "another.build";
            s.Player.Boot();
            s.Run("click Classic", "wait 0.6");
            Assert.Equal("GameScene", Scene);
        }

        [Fact]
        public void PopupToolsShowHideReserveAndChangeOverlays()
        {
            using var s = new Session();
            // The popup test scene's buttons drive popups directly. Loading opens four loading
            // popups, and the first fades from alpha 0 to 1 within a second.
            s.Run("scene PopupTestScene", "click Loading", "wait 0.5");
            PopupLoading[] loading = Object.FindObjectsOfType<PopupLoading>();
            Assert.Equal(4, loading.Length);
            Assert.Equal(0, loading[0].GetComponent<CanvasGroup>().alpha);
            Assert.False(loading[2].animations.activeSelf);
            Assert.False(loading[3].loadingText.gameObject.activeSelf);
            s.Run("wait 1");
            Assert.Equal(1, loading[0].GetComponent<CanvasGroup>().alpha);
            s.Run("wait 2");
            // Two seconds later one loading popup has closed by itself, leaving three.
            Assert.Equal(3, Object.FindObjectsOfType<PopupLoading>().Length);

            // The tweakable loading popup shows its changed text after about two seconds, and
            // after HideHighest three loading popups remain.
            s.Run("click TweakableLoading", "wait 2.1");
            Assert.Contains("text Text: I already changed it", s.Show());
            s.Run("click HideHighest");
            Assert.Equal(3, Object.FindObjectsOfType<PopupLoading>().Length);
            // After Reserve and Message, exactly one PopupMessage exists and shows its text. YesNo
            // then shows its own message.
            s.Run("click Reserve", "click Message", "wait 0.3");
            Assert.Contains("text Message: This is the message popup", s.Show());
            Assert.Single(Object.FindObjectsOfType<PopupMessage>());
            s.Run("click YesNo", "wait 0.3");
            Assert.Contains("text Message: This is the Yes No popup", s.Show());
        }
    }
}
