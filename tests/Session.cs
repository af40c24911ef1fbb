using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One run of the player, booted on its own player-prefs file, driven by typed commands.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly StringWriter Log = new StringWriter();
        public readonly GamePlayer Player;
        readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

        public Session(string savedPrefs = null, bool network = true)
        {
            if (savedPrefs != null) File.WriteAllText(prefs, savedPrefs);
            Player = new GamePlayer(Log, prefs, 1);
            if (!network) Player.Run("network off");
            Player.Boot();
        }

        /// <summary>Player prefs holding a saved profile.</summary>
        public static string SavedProfile(int highestStage, int stars, params string[] balls)
        {
            var user = new UserInfo { currentBallItemName = "Ball_Default", currentHoopItemName = "Hoop_Blue", highestStage = highestStage, stars = stars };
            user.unlockedBalls.Add("Ball_Default");
            user.unlockedBalls.AddRange(balls);
            user.unlockedHoops.Add("Hoop_Blue");
            return JsonSerializer.Serialize(new { strings = new { user_save_key = JsonUtility.ToJson(user) } });
        }

        public Session Run(params string[] commands)
        {
            foreach (var c in commands) Player.Run(c);
            return this;
        }

        /// <summary>What `show` prints now.</summary>
        public string Show()
        {
            int from = Log.GetStringBuilder().Length;
            Player.Run("show");
            return Log.ToString().Substring(from);
        }

        /// <summary>
        /// Sends the ball through the newest hoop's basket, as a tap would: down (up under reverse
        /// gravity), fast enough for a perfect or slowly for a plain basket.
        /// </summary>
        public Session Basket(bool perfect, bool up = false)
        {
            Player.Wait(0.6f);
            HoopController hoop = UnityEngine.Object.FindObjectsOfType<HoopController>().Last();
            BallController ball = BallController.Instance;
            ball.transform.position = hoop.scoreChecker.transform.position + new Vector3(0, up ? -0.7f : 0.7f);
            ball.rigid2D.velocity = new Vector2(0, (perfect ? 8 : 1) * (up ? 1 : -1));
            Player.Wait(0.3f);
            return this;
        }

        /// <summary>From the menu, leaving a round or after its end popup, plays stage n.</summary>
        public Session Stage(int n)
        {
            if (UnityEngine.Object.FindObjectOfType<PopupEndGame>() != null) Run("wait 1", "click Next", "wait 2.5", "click Cancel", "wait 0.3");
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene") Run("click Exit", "click OK", "wait 0.5", "click Stage");
            else Run("click Stage");
            return Run("click " + n, "click Play", "wait 3");
        }

        public string[] Popups => UnityEngine.Object.FindObjectsOfType<PopupBase>().Select(p => p.GetType().Name).ToArray();

        public UserInfo Profile => GameManager.Instance.userInfo;

        public string Saved()
        {
            Player.Exit();
            return File.ReadAllText(prefs);
        }

        public void Dispose()
        {
            File.Delete(prefs);
            Assert.DoesNotMatch("(?m)^Exception: (?!UnityEngine.MissingReferenceException)", Log.ToString());
        }
    }
}
