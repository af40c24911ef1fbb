/*
 * Plays short rounds through a Session and checks score text, profile, popup list and log after
 * the moments that matter. Each Session is built from an optional saved-data JSON and disposed by
 * its using statement when the test ends. Run takes the player's typed commands, and Basket scores
 * once, as a perfect when given true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plain slips once mended in src/, each played through the player: a listener removed while a
    /// basket is broadcast, the per-basket timer, the hoop bounds, Next, the reward popups and the
    /// missions of one game.
    /// </summary>
    public class FaultTests
    {
        [Fact]
        public void TheBasketThatUnlocksABallStillCountsAndTheMissionHearsNoMore()
        {
            // With the saved basket counter at 499, one basket reaches the threshold the next
            // assertions expect for unlocking Ball_500Baskets.
            using var s = new Session("{\"ints\":{\"basket_scored_key\":499}}");
            s.Run("click Classic", "wait 3");
            s.Basket(false);
            Assert.Contains("Ball_500Baskets", s.Profile.unlockedBalls);
            // The basket that unlocks the ball must still score: one plain basket shows 1 point
            // and sets the level score to 1.
            Assert.Equal(BasketUtil.GetScoreText(1), ScoreController.Instance.scoreText.text);
            Assert.Equal(1, LevelController.Instance.score);
            s.Basket(false);
            Assert.Equal(BasketUtil.GetScoreText(2), ScoreController.Instance.scoreText.text);
            // The unlock log line is matched exactly once across both baskets, so the second
            // basket must not raise the unlock again.
            Assert.Single(Regex.Matches(s.Log.ToString(), "OnUnlockItem : <color=ograne>Ball_500Baskets"));
        }

        [Fact]
        public void ABasketRestartsTheTimerBarFullAndItFallsAtOnce()
        {
            using var s = new Session();
            s.Run("click Classic", "wait 3", "wait 0.6");
            HoopController hoop = Object.FindObjectOfType<HoopController>();
            // The ball starts 0.7 above the score checker and moves down, so it falls through the
            // hoop without a tap.
            BallController.Instance.transform.position = hoop.scoreChecker.transform.position + new Vector3(0, 0.7f);
            BallController.Instance.rigid2D.velocity = new Vector2(0, -1);
            while (LevelController.Instance.score == 0) s.Run("wait 0.02");
            // 0.1 seconds after the basket, a bar that restarted full and then drained sits just
            // under 1, inside the range 0.98 to 0.995.
            s.Run("wait 0.1");
            float fill = TimeController.Instance.timeImage.fillAmount;
            Assert.InRange(fill, 0.98f, 0.995f);
        }

        [Fact]
        public void CrazyAndMovingHoopsStandInEveryBound()
        {
            // This is the profile RuleTests calls AllStages, so Stage can open stages 12 and 6
            // directly.
            using var s = new Session(Session.SavedProfile(13, 0));
            foreach (int stage in new[] { 12, 6 })
            {
                // The loop records the newest hoop's bound centre before and after each basket,
                // for at most three rounds per stage, and stops early once a centre of 0 has
                // appeared.
                var centres = new HashSet<float>();
                for (int round = 0; round < 3 && !centres.Contains(0f); round++)
                {
                    s.Stage(stage).Run("wait 0.5");
                    centres.Add(Object.FindObjectsOfType<HoopController>().Last()._bound.center.y);
                    s.Basket(false);
                    centres.Add(Object.FindObjectsOfType<HoopController>().Last()._bound.center.y);
                }
                // Each stage must produce a hoop whose bound is centred at y 0 within those
                // rounds.
                Assert.Contains(0f, centres);
            }
        }

        [Fact]
        public void NextTappedAtTheEndOfTheCountdownOpensOneStageInfo()
        {
            using var s = new Session();
            // Stage 1 is won by one basket, so the end countdown starts right after it.
            s.Run("click Stage", "click 1", "click Play", "wait 3");
            // Next is tapped 3.1 seconds after the winning basket, at the end of the countdown.
            // Five seconds later the popup list must hold exactly one PopupStageInfo.
            s.Basket(false).Run("wait 3.1", "click Next", "wait 5");
            Assert.Equal(new[] { "PopupStageInfo" }, s.Popups);
        }

        [Fact]
        public void RewardPopupsOpenAboveTheClassicEndPopup()
        {
            using var s = new Session("{\"ints\":{\"number_of_played_game_key\":99}}");
            s.Run("click Classic", "wait 3", "wait 11", "click Skip", "wait 2.5");
            // GetComponentsInChildren returns popups in hierarchy order, and a later UI sibling
            // draws on top, so the reward popup must come second.
            var onTop = PopupManager.Instance.GetComponentsInChildren<PopupBase>().Select(p => p.GetType().Name);
            Assert.Equal(new[] { "PopupGameEndClassic", "PopupReward" }, onTop);
            s.Run("click Get", "wait 0.5", "click Retry", "wait 0.5");
            Assert.Empty(s.Popups);
        }

        [Fact]
        public void MissionsOfOneGameCountOnlyThatGame()
        {
            // With 98 games saved, this game and its continue must bring the count to 99 and not
            // to 100.
            using var s = new Session("{\"ints\":{\"number_of_played_game_key\":98}}");
            s.Run("click Classic", "wait 3");
            for (int i = 0; i < 8; i++) s.Basket(true);
            // Eight perfects score 2, 4, 8 and then 8 five more times: 2 + 4 + 8 + 40 = 54.
            Assert.Equal(54, LevelController.Instance.score);
            // The timer runs out, OK takes the continue and its video, and then the timer runs out
            // again to end the game.
            s.Run("wait 10", "click OK", "wait 5.5", "wait 11");
            Assert.Equal(99, DataUtil.GetNumberOfPlayedGame());
            Assert.DoesNotContain("Ball_100Games", s.Profile.unlockedBalls);

            // Retry starts a new game. Counts that missions keep for a single game must start
            // again from here.
            s.Run("wait 2.5", "click Retry", "wait 0.5");
            for (int i = 0; i < 5; i++) s.Basket(false);
            Assert.DoesNotContain("Ball_TimeOut", s.Profile.unlockedBalls);
            for (int i = 0; i < 8; i++) s.Basket(true);
            // The two games together pass 100 points (54 + 5 + 54), yet Ball_100Points must stay
            // locked because it counts one game only.
            Assert.DoesNotContain("Ball_100Points", s.Profile.unlockedBalls);
        }
    }
}
