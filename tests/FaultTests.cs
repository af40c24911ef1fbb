using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A score listener that removes itself while a basket is broadcast.
    /// </summary>
    public class FaultTests
    {
        [Fact]
        public void TheBasketThatUnlocksABallStillCountsAndTheMissionHearsNoMore()
        {
            using var s = new Session("{\"ints\":{\"basket_scored_key\":499}}");
            s.Run("click Classic", "wait 3");
            s.Basket(false);
            Assert.Contains("Ball_500Baskets", s.Profile.unlockedBalls);
            Assert.Equal(BasketUtil.GetScoreText(1), ScoreController.Instance.scoreText.text);
            Assert.Equal(1, LevelController.Instance.score);
            s.Basket(false);
            Assert.Equal(BasketUtil.GetScoreText(2), ScoreController.Instance.scoreText.text);
            Assert.Single(Regex.Matches(s.Log.ToString(), "OnUnlockItem : <color=ograne>Ball_500Baskets"));
        }
    }
}
