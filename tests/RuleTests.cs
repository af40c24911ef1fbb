/*
 * Checks the game rules the jobs depend on, using the same Session driver. It covers how perfect
 * and plain baskets score, when stage goals clear or fail, how the timer shrinks and times out,
 * and how a profile loads from saved JSON. It also covers how stage numbers map to levels and
 * items, and how mission counters carry between games or reset. Score and Title read the live
 * score text and the end popup's title sprite, so read them after the step being checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the jobs rest on: scoring, goals, timers, profiles, stage numbers and missions.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Profile at highest stage 13 with no stars, so Stage can open every level.
        /// </summary>
        static readonly string AllStages = Session.SavedProfile(13, 0);

        static string Score => ScoreController.Instance.scoreText.text;

        static Sprite Title => Object.FindObjectOfType<PopupEndGame>().titleImage.sprite;

        [Fact]
        public void PerfectJudgementDecidesPointsAndStreak()
        {
            using var s = new Session();
            s.Run("click Classic", "wait 3");
            // Two perfects score 2 and 4. A plain basket adds 1 and ends the streak, which hides
            // the perfect text.
            s.Basket(true).Basket(true);
            Assert.Equal(BasketUtil.GetScoreText(2 + 4), Score);
            s.Basket(false);
            Assert.Equal(BasketUtil.GetScoreText(2 + 4 + 1), Score);
            Assert.False(ScoreController.Instance.perfectText.gameObject.activeSelf);

            s.Run("wait 0.6");
            HoopController hoop = Object.FindObjectsOfType<HoopController>().Last();
            BallController ball = BallController.Instance;
            // A ball thrown up from 0.7 below the checker passes the hoop from beneath. The score
            // must stay 7 and the same hoop must remain the newest.
            ball.transform.position = hoop.scoreChecker.transform.position + new Vector3(0, -0.7f);
            ball.rigid2D.velocity = new Vector2(0, 9);
            s.Run("wait 0.3");
            Assert.Equal(BasketUtil.GetScoreText(7), Score);
            Assert.Same(hoop, Object.FindObjectsOfType<HoopController>().Last());

            // A ball that dips 0.35 above the checker and turns back up 0.02 seconds later must
            // not score either.
            ball.transform.position = hoop.scoreChecker.transform.position + new Vector3(0, 0.35f);
            ball.rigid2D.velocity = new Vector2(0, -1);
            s.Run("wait 0.02");
            ball.rigid2D.velocity = new Vector2(0, 6);
            s.Run("wait 0.3");
            Assert.Equal(BasketUtil.GetScoreText(7), Score);
        }

        [Fact]
        public void StageGoalsCompleteAndFail()
        {
            using var s = new Session(AllStages);
            // Stage 2 is still running after one perfect, and a second basket clears it.
            s.Stage(2).Basket(true);
            Assert.Empty(s.Popups);
            s.Basket(false);
            Assert.Equal("Title_StageClear", Title.name);

            // Stage 3 clears on a plain basket followed by a perfect. Stage 4 fails when a plain
            // basket follows a perfect.
            s.Stage(3).Basket(false);
            Assert.Empty(s.Popups);
            s.Basket(true);
            Assert.Equal("Title_StageClear", Title.name);

            s.Stage(4).Basket(true).Basket(false);
            Assert.Equal("Title_Failed", Title.name);

            // On stage 11, touching a pine offers a continue, and Skip ends the stage as failed.
            s.Stage(11).Run("wait 0.5");
            BallController.Instance.transform.position = Object.FindObjectOfType<PineController>().right.transform.position;
            s.Run("wait 0.1");
            Assert.Equal(new[] { "PopupContinues" }, s.Popups);
            s.Run("wait 1.5", "click Skip", "wait 0.5");
            Assert.Equal("Title_Failed", Title.name);
        }

        [Fact]
        public void TimersCountByTypeAndABasketCancelsATimeOut()
        {
            using var s = new Session(AllStages);
            s.Run("click Classic", "wait 3");
            s.Basket(false);
            // The first basket cuts the maximum time by 3 percent, from 10 to 9.7 seconds,
            // compared to four decimals.
            Assert.Equal(10 * 0.97f, TimeController.Instance._currentMaxTime, 4);
            while (TimeController.Instance.timeImage.fillAmount > 0.03f) s.Run("wait 0.1");
            // The ball is held still near the top so no basket happens while the bar runs out.
            BallController.Instance.transform.position = new Vector3(0, 4);
            BallController.Instance.rigid2D.velocity = Vector2.zero;
            s.Run("wait 0.3");
            Assert.True(TimeController.Instance.timeOutObj.activeSelf);
            // A basket made during the timeout cancels it: no popup opens and the reserve
            // broadcast is logged.
            s.Basket(false).Run("wait 1");
            Assert.Empty(s.Popups);
            Assert.False(TimeController.Instance.timeOutObj.activeSelf);
            Assert.Contains("Broadcast OnTimeOutReserve", s.Log.ToString());

            s.Stage(1);
            Assert.False(TimeController.Instance.timer.activeSelf);

            // Stage 2's timer keeps running through a basket. Ten seconds of its 30 leave about
            // 0.67, below 0.7, and 20 more seconds end in a continue and then the timeout title.
            s.Stage(2).Run("wait 10").Basket(false);
            Assert.True(TimeController.Instance.timeImage.fillAmount < 0.7f);
            s.Run("wait 20");
            Assert.Equal(new[] { "PopupContinues" }, s.Popups);
            s.Run("click Skip", "wait 0.5");
            Assert.Equal("Title_TimeOut", Title.name);
        }

        [Fact]
        public void ProfilesStartFreshOrFromWhatIsSaved()
        {
            using (var fresh = new Session())
            {
                // A new profile owns only the default ball and the blue hoop, with music and
                // vibrate on.
                Assert.Equal(new[] { "Ball_Default" }, fresh.Profile.unlockedBalls);
                Assert.Equal(new[] { "Hoop_Blue" }, fresh.Profile.unlockedHoops);
                Assert.True(DataUtil.GetMusic() && DataUtil.GetVibrate());
            }
            // The profile JSON is stored as a string inside the saved strings, so its quotes are
            // escaped twice. Missing fields take defaults: highest stage 1 and an empty hoop list.
            // Vibrate is read from its own key, where 0 means off.
            using var saved = new Session("{\"strings\":{\"user_save_key\":\"{\\\"currentBallItemName\\\":\\\"Ball_Default\\\",\\\"stars\\\":7}\"},\"ints\":{\"vibrate_save_key\":0}}");
            Assert.Equal(7, saved.Profile.stars);
            Assert.Equal(1, saved.Profile.highestStage);
            Assert.Empty(saved.Profile.unlockedHoops);
            Assert.False(DataUtil.GetVibrate());
            saved.Run("click Settings", "wait 0.3");
            Assert.Contains("toggle Vibrate: off", saved.Show());
        }

        [Fact]
        public void StageNumbersAtBothEndsAndClearingTheLastStage()
        {
            using var s = new Session(AllStages);
            LevelHolder levels = LevelHolder.Instance;
            // GetLevel counts from 1: levels 1 and 13 exist and 14 returns null. An item tied to
            // no level returns -1.
            Assert.Equal("Level_1", levels.GetLevel(1).name);
            Assert.Equal("Level_13", levels.GetLevel(13).name);
            Assert.Null(levels.GetLevel(14));
            Assert.Equal(4, levels.GetLevelOfBall("Ball_Chain10"));
            Assert.Equal(6, levels.GetLevelOfHoop("Hoop_Red"));
            Assert.Equal(-1, levels.GetLevelOfBall("Ball_Default"));

            // Two perfects clear stage 13, the last one. The highest stage stays 13, the all-clear
            // broadcast is logged and Ball_AllStages unlocks.
            s.Stage(13).Basket(true).Basket(true);
            Assert.Equal("Title_StageClear", Title.name);
            Assert.Equal(13, s.Profile.highestStage);
            Assert.Contains("Broadcast OnClearAllStages", s.Log.ToString());
            Assert.Contains("Ball_AllStages", s.Profile.unlockedBalls);
            // After 5.5 seconds, the stage info shows level 13's own detail.
            s.Run("wait 5.5");
            Assert.Contains("text Detail: " + levels.GetLevel(13).levelDetail, s.Show());
        }

        [Fact]
        public void MissionsCountAcrossGamesOrReset()
        {
            // With 999 perfects saved, the next perfect reaches 1000 and unlocks
            // Ball_1000Perfects. A streak of 9 broken by a plain basket leaves Ball_Chain10 locked
            // and saves 9 as the best streak.
            using var s = new Session("{\"ints\":{\"number_of_perfect_key\":999}}");
            s.Run("click Classic", "wait 3");
            for (int i = 0; i < 9; i++) s.Basket(true);
            s.Basket(false).Basket(true);
            Assert.Contains("Ball_1000Perfects", s.Profile.unlockedBalls);
            Assert.DoesNotContain("Ball_Chain10", s.Profile.unlockedBalls);
            Assert.Equal(9, DataUtil.GetMaxPerfectStreak());
        }

        [Fact]
        public void ClassicEndVideoAddsTheRoundsStarsAgain()
        {
            using var s = new Session();
            // Eight seconds in, the ball is moved onto the star. The end popup after the timeout
            // and Skip shows one star, and the video adds it again for a total of 2.
            s.Run("click Classic", "wait 3", "wait 8");
            BallController.Instance.transform.position = Object.FindObjectOfType<StarController>().transform.position;
            s.Run("wait 5", "click Skip", "wait 2.5");
            Assert.Contains("text Stars: " + BasketUtil.GetScoreText(1), s.Show());
            s.Run("click Video", "wait 5.5");
            Assert.Equal(2, s.Profile.stars);
            s.Run("click Home", "wait 3");
            Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        }
    
        [Fact]
        public void AnInterstitialLoadedBeforeTheNetworkWentIsNotShown()
        {
            using var s = new Session();
            // The network is turned off before the game is entered. The scene must load without
            // any ad being shown in the log.
            s.Run("network off", "click Classic", "wait 0.6");
            Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
            Assert.DoesNotContain("Ad: showing", s.Log.ToString());
        }
    }
}
