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
        const string AllStages = "{\"strings\":{\"user_save_key\":\"{\\\"currentBallItemName\\\":\\\"Ball_Default\\\",\\\"currentHoopItemName\\\":\\\"Hoop_Blue\\\",\\\"highestStage\\\":13,\\\"stars\\\":15,\\\"unlockedBalls\\\":[\\\"Ball_Default\\\"],\\\"unlockedHoops\\\":[\\\"Hoop_Blue\\\"]}\"}}";

        static string Scene => SceneManager.GetActiveScene().name;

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

        [Fact]
        public void SettingsShowAndSaveMusicAndVibrate()
        {
            using var s = new Session();
            s.Run("click Settings", "wait 0.5");
            Assert.Equal(new[] { "PopupSettings" }, s.Popups);
            Assert.Contains("toggle Music: on", s.Show());
            s.Run("click Music", "click Vibrate", "click Home", "wait 0.5");
            Assert.Empty(s.Popups);
            Assert.False(DataUtil.GetMusic());
            Assert.False(DataUtil.GetVibrate());
            s.Run("click Stage");
            Assert.Contains("play Bounce at volume 0", s.Log.ToString());
            Assert.Contains("\"music_save_key\":0", s.Saved());
        }

        [Fact]
        public void RatingAndMoreGamesOpenTheStore()
        {
            using var s = new Session();
            s.Run("click Rating", "click MoreGames");
            Assert.Contains("Application.OpenURL: " + Constant.RATING_URL, s.Log.ToString());
            Assert.Contains("Application.OpenURL: " + Constant.MOREGAME_URL, s.Log.ToString());
        }

        [Fact]
        public void ClassicRoundScoresStreaksAndStars()
        {
            using var s = new Session();
            s.Run("click Classic", "wait 0.2");
            Assert.True(s.Player.Data.balls[0] != null && Object.FindObjectOfType<UIBall>().ballImage.transform.localScale.x < 1);
            s.Run("wait 3");
            Assert.Equal("GameScene", Scene);
            Assert.True(Object.FindObjectOfType<HoopController>().transform.position.x > 0);
            s.Run("tap", "wait 0.1");
            Assert.True(BallController.Instance.rigid2D.velocity.x > 0 && BallController.Instance.rigid2D.velocity.y > 0);

            s.Basket(false);
            Assert.True(Object.FindObjectsOfType<HoopController>().Last().transform.position.x < 0);
            s.Basket(true).Basket(true).Basket(true).Basket(true);
            Assert.Equal(BasketUtil.GetScoreText(1 + 2 + 4 + 8 + 8), ScoreController.Instance.scoreText.text);
            string shown = s.Show();
            Assert.Contains("text Perfect: Perfect X4", shown);
            Assert.Contains("text Streak: SUPER", shown);
            Assert.Contains("text Points: +8", shown);
            Assert.Equal(23, DataUtil.GetBestScore());

            BallController ball = BallController.Instance;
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
            s.Run("click Classic", "wait 3", "wait 11");
            Assert.Equal(new[] { "PopupContinues" }, s.Popups);
            s.Run("click OK", "wait 5.5");
            Assert.Empty(s.Popups);
            Assert.Equal(Vector3.zero, BallController.Instance.transform.position);
            Assert.Equal(1f, TimeController.Instance.timeImage.fillAmount, 1);
            s.Run("wait 11", "wait 2");
            Assert.Equal(new[] { "PopupGameEndClassic" }, s.Popups);
            Assert.Contains("text Best: " + BasketUtil.GetScoreText(0), s.Show());
            s.Run("click Retry", "wait 0.5");
            Assert.Empty(s.Popups);
            Assert.Equal("GameScene", Scene);
            Assert.False(GameManager.Instance.isGameEnd);
        }

        [Fact]
        public void StageSelectPagesLocksAndInfo()
        {
            using var s = new Session();
            s.Run("click Stage", "wait 1");
            var scroll = Object.FindObjectOfType<StageScrollView>();
            Assert.Equal(2, scroll.itemList.Count);
            Assert.Equal(2, scroll.dotList.Count);
            var slots = Object.FindObjectsOfType<StageScrollView_Item_Item>();
            Assert.Equal(13, slots.Length);
            Assert.Equal(s.Player.Data.stages[0].difficultyColor, slots[0].stageBackground.color);
            Assert.Equal(slots[1].disableColor, slots[1].stageBackground.color);
            Assert.Equal(new[] { 4, 6 }, slots.Where(x => x.rewardObj.activeSelf).Select(x => x.stageText.text == "4" ? 4 : 6));
            Assert.Contains("text DoneStages: 1/13", s.Show());

            s.Run("drag left", "drag left", "wait 1");
            Assert.True(scroll.dotList[1].activeObj.activeSelf);
            Assert.Equal(scroll.stageHolder.position, scroll.itemList[1].transform.position);
            s.Run("drag right", "drag right", "drag right", "wait 1");
            Assert.True(scroll.dotList[0].activeObj.activeSelf);
            Assert.Equal(scroll.stageHolder.position, scroll.itemList[0].transform.position);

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
            s.Run("click Stage", "click 1", "click Play", "wait 3");
            s.Basket(false);
            Assert.Equal(2, s.Profile.highestStage);
            Assert.Equal("Title_StageClear", Object.FindObjectOfType<PopupEndGame>().titleImage.sprite.name);
            s.Run("wait 3", "wait 2.5");
            Assert.Equal("StageScene", Scene);
            Assert.Equal(new[] { "PopupStageInfo" }, s.Popups);
            Assert.Contains("text Detail: Score 3 points in 30 s", s.Show());
        }
    
        [Fact]
        public void BallControlsAndHoopMotionsFollowTheStage()
        {
            using var s = new Session(AllStages);
            Rigidbody2D Body() => BallController.Instance.rigid2D;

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

            s.Stage(5).Run("wait 1");
            HoopController crazy = Object.FindObjectOfType<HoopController>();
            Vector3 first = crazy.transform.position;
            s.Run("wait 1");
            Assert.NotEqual(first, crazy.transform.position);
            Assert.True(crazy._bound.size.x > 0 && crazy.transform.position.x >= crazy._bound.min.x - 0.01f && crazy.transform.position.x <= crazy._bound.max.x + 0.01f);

            s.Stage(6).Run("wait 1");
            HoopController moving = Object.FindObjectOfType<HoopController>();
            float y = moving.transform.position.y;
            s.Run("wait 0.4");
            Assert.NotEqual(y, moving.transform.position.y, 2);
            Assert.Equal(SceneUtil.RightWorldPoint().x, moving.transform.position.x, 2);

            s.Stage(11).Run("wait 1");
            PineController pines = Object.FindObjectOfType<PineController>();
            Assert.Equal(SceneUtil.LeftWorldPoint().x, pines.left.transform.position.x, 2);
            Assert.Equal(SceneUtil.RightWorldPoint().x, pines.right.transform.position.x, 2);

            s.Stage(7).Run("wait 0.5");
            Assert.Equal(RopeController.Instance.ballAnchorTrans.position, BallController.Instance.transform.position);
            s.Run("tap", "wait 1.5");
            Assert.False(RopeController.Instance.rope.activeSelf);
            Assert.Equal(new[] { "PopupEndGame" }, s.Popups);
        }
    }
}
