using System;
using System.IO;
using System.Linq;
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

        public Session(string savedPrefs = null)
        {
            if (savedPrefs != null) File.WriteAllText(prefs, savedPrefs);
            Player = new GamePlayer(Log, prefs, 1);
            Player.Boot();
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

        public string[] Popups => UnityEngine.Object.FindObjectsOfType<PopupBase>().Select(p => p.GetType().Name).ToArray();

        public UserInfo Profile => GameManager.Instance.userInfo;

        public string Saved()
        {
            Player.Exit();
            return File.ReadAllText(prefs);
        }

        public void Dispose() => File.Delete(prefs);
    }
}
