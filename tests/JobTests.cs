using Xunit;

namespace Tests
{
    /// <summary>
    /// One short test for each job of the game, played through the player's typed commands.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheMainMenuWithANewProfile()
        {
            using var s = new Session();
            string shown = s.Show();
            Assert.Contains("scene: MainMenuScene", shown);
            Assert.Contains("banner: shown", shown);
            Assert.Contains("image BallProgress: ProgressBar fill 0.07", shown);
            Assert.Contains("image BallImage: Ball_Default", shown);
            Assert.Contains("profile: stars 0, highest stage 1, ball Ball_Default, hoop Hoop_Blue", shown);
            s.Run("wait 1");
            Assert.Contains("image Title: Title fill 1.00 alpha 1.00", s.Show());
        }
    }
}
