/*
 * Drives the game from text commands. The constructor pushes the output writer, prefs path, seed,
 * application identifier and network state into EngineHost. Boot resets EngineHost, builds a new
 * GameData, registers each scene builder by name and loads Boot. Run maps one command word to
 * touches, clicks, key presses, background or network changes, scene loads or a report, and most
 * commands then advance frames so the game can react. Click and Show find live objects with
 * FindObjectsOfType and name buttons through Label. Exit saves PlayerPrefs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Plays the part of the Unity player: sets the engine stand-in up as the build would, registers
    /// the scenes, boots the game and plays it from typed commands.
    /// </summary>
    public class GamePlayer
    {
        /// <summary>
        /// The game's own application identifier, as the build settings set it: the one its store
        /// address names, which AdManager asks for.
        /// </summary>
        public static readonly string ApplicationIdentifier = Constant.RATING_URL.Substring(Constant.RATING_URL.IndexOf("id=") + 3);

        /// <summary>
        /// The same writer also goes to EngineHost, so game output and command replies share one
        /// stream.
        /// </summary>
        readonly TextWriter output;
        /// <summary>
        /// Null until Boot runs; each Boot replaces it.
        /// </summary>
        public GameData Data { get; private set; }

        public GamePlayer(TextWriter output, string prefsPath, int seed)
        {
            this.output = output;
            EngineHost.Output = output;
            EngineHost.PrefsPath = prefsPath;
            EngineHost.Seed = seed;
            EngineHost.ApplicationIdentifier = ApplicationIdentifier;
            // The network starts reachable; the network command changes this.
            EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public bool IsQuit => EngineHost.IsQuit;

        public void Boot()
        {
            // The reset comes before the scenes are registered, so every Boot starts from an empty
            // host.
            EngineHost.Reset();
            Data = new GameData();
            // The lambda reads Data when the scene is built, so it sees the GameData made just
            // above.
            EngineHost.RegisterScene("Boot", () => BootScene.Build(Data));
            EngineHost.RegisterScene("MainMenuScene", MainMenuScene.Build);
            EngineHost.RegisterScene("StageScene", StageScene.Build);
            EngineHost.RegisterScene("InventoryScene", InventoryScene.Build);
            EngineHost.RegisterScene("GameScene", GameScene.Build);
            EngineHost.RegisterScene("PopupTestScene", PopupTestScene.Build);
            SceneManager.LoadScene("Boot");
            // Boot's builder itself asks for MainMenuScene, so two scene loads follow one another;
            // two frames run before Boot returns.
            Frames(2);
        }

        public void Frames(int count)
        {
            // The loop stops early once the game has quit: with Frames(5) and a quit during the
            // second frame, only two frames run.
            for (int i = 0; i < count && !IsQuit; i++) EngineHost.Frame();
        }

        /// <summary>
        /// Seconds become a rounded frame count; if FrameTime were 0.02, "wait 1.5" would run 75
        /// frames. Math.Round rounds halves to even.
        /// </summary>
        public void Wait(float seconds) => Frames((int)Math.Round(seconds / EngineHost.FrameTime));

        /// <summary>Runs one typed command.</summary>
        public void Run(string line)
        {
            // At most two parts are produced: the command word and the rest of the line as one
            // argument.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line is ignored.
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "tap":
                    // A tap is a touch that begins and ends at the screen centre, with one frame
                    // after each phase.
                    Touch(TouchPhase.Began, 0);
                    Touch(TouchPhase.Ended, 0);
                    break;
                case "drag":
                    // Only "left" drags left; any other argument, including none, drags 300 pixels
                    // right.
                    float dx = arg == "left" ? -300 : 300;
                    Touch(TouchPhase.Began, 0);
                    Touch(TouchPhase.Moved, dx);
                    Touch(TouchPhase.Ended, dx);
                    break;
                case "click":
                    Click(arg);
                    break;
                case "back":
                    // While an interruption is showing, back closes it instead of sending Escape
                    // to the game.
                    if (EngineHost.Interruption != null) EngineHost.Interruption.Close();
                    else EngineHost.PressKey(KeyCode.Escape);
                    Frames(1);
                    break;
                case "wait":
                    // With no argument the wait is 1 s. The invariant culture makes "0.5" parse
                    // the same everywhere, and a non-number throws.
                    Wait(arg.Length > 0 ? float.Parse(arg, CultureInfo.InvariantCulture) : 1f);
                    break;
                case "pause":
                    // Pause runs no frame; resume runs one so the game sees the return.
                    EngineHost.SetBackground(true);
                    break;
                case "resume":
                    EngineHost.SetBackground(false);
                    Frames(1);
                    break;
                case "network":
                    // Only "off" cuts the network; any other argument restores it.
                    EngineHost.Reachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "show":
                    Show();
                    break;
                case "scene":
                    SceneManager.LoadScene(arg);
                    Frames(1);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    output.WriteLine("Unknown command: " + line);
                    break;
            }
        }

        /// <summary>
        /// Prefs reach PlayerPrefs' storage only through this Save.
        /// </summary>
        public void Exit() => PlayerPrefs.Save();

        void Touch(TouchPhase phase, float dx)
        {
            // The position is in screen pixels, centred, and shifted horizontally by dx.
            EngineHost.Touch(phase, new Vector2(Screen.width / 2f + dx, Screen.height / 2f));
            Frames(1);
        }

        /// <summary>
        /// What a button shows to be clicked by: a stage slot its stage number, a ball or hoop slot
        /// its item, any other its object's name.
        /// </summary>
        public static string Label(Component c)
        {
            // Checks run stage slot, then ball slot, then hoop slot; the first one with an item
            // wins, otherwise the object's name is used.
            var stage = c.GetComponent<StageScrollView_Item_Item>();
            // A stage at index 0 of listLevel is labelled "1"; an item not in the list gives
            // IndexOf -1, labelled "0".
            if (stage != null && stage.item != null) return (LevelHolder.Instance.listLevel.IndexOf(stage.item) + 1).ToString();
            var ball = c.GetComponent<BallScrollView_Item_Item>();
            if (ball != null && ball.ballItem != null) return ball.ballItem.name;
            var hoop = c.GetComponent<HoopScrollView_Item>();
            if (hoop != null && hoop.hoopItem != null) return hoop.hoopItem.name;
            return c.gameObject.name;
        }

        void Click(string name)
        {
            // Clicks are refused while an interruption is showing, and no frame runs.
            if (EngineHost.Interruption != null)
            {
                output.WriteLine("click: an ad covers the screen");
                return;
            }
            // Only interactable matches count; if several share a label, the last one returned is
            // clicked.
            Selectable target = UnityEngine.Object.FindObjectsOfType<Selectable>().LastOrDefault(s => s.interactable && Label(s) == name);
            if (target == null)
            {
                output.WriteLine("click: no active, interactable button named " + name);
                return;
            }
            try
            {
                // A grouped toggle that is already on is left on, so clicking the active tab
                // changes nothing; any other toggle flips.
                if (target is Button button) button.onClick.Invoke();
                else if (target is Toggle toggle && !(toggle.isOn && toggle.group != null)) toggle.isOn = !toggle.isOn;
            }
            catch (Exception e)
            {
                // A throwing handler is logged rather than ending the run, and the frame below
                // still runs.
                Debug.LogException(e);
            }
            Frames(1);
        }

        /// <summary>Prints what the screen shows and what is saved.</summary>
        public void Show()
        {
            output.WriteLine("scene: " + SceneManager.GetActiveScene().name + (EngineHost.Interruption != null ? " (an ad is showing)" : string.Empty));
            // A popup whose CanvasGroup alpha is 0 is marked; one without a CanvasGroup compares
            // null to 0, which is false, so it is not marked.
            output.WriteLine("popups: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<PopupBase>().Select(p => p.GetType().Name + (p.GetComponent<CanvasGroup>()?.alpha == 0 ? " (not yet visible)" : string.Empty))));
            output.WriteLine("banner: " + (GoogleMobileAds.Api.BannerView.Shown ? "shown" : "hidden"));
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0)) output.WriteLine("text " + t.name + ": " + t.text);
            foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.text.Length > 0)) output.WriteLine("text " + t.name + ": " + t.text);
            // Only images with a sprite or a partial fill are listed; a fill of 0.5 prints as
            // "0.50", and "-" stands for no sprite.
            foreach (var i in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null || i.fillAmount < 1))
            {
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "image {0}: {1} fill {2:0.00} alpha {3:0.00}", i.name, i.sprite != null ? i.sprite.name : "-", i.fillAmount, i.color.a));
            }
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Toggle>()) output.WriteLine("toggle " + t.name + ": " + (t.isOn ? "on" : "off"));
            output.WriteLine("buttons: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => Label(b) + (b.interactable ? string.Empty : " (disabled)"))));
            // The profile and unlocks print only while a GameManager exists.
            if (GameManager.Instance != null)
            {
                UserInfo u = GameManager.Instance.userInfo;
                output.WriteLine($"profile: stars {u.stars}, highest stage {u.highestStage}, ball {u.currentBallItemName}, hoop {u.currentHoopItemName}, best {DataUtil.GetBestScore()}");
                output.WriteLine("unlocked: " + string.Join(", ", u.unlockedBalls.Concat(u.unlockedHoops)));
            }
            // Ball, hoop and star positions print only in GameScene, even if a BallController
            // lingers elsewhere.
            if (BallController.Instance != null && SceneManager.GetActiveScene().name == "GameScene")
            {
                Rigidbody2D body = BallController.Instance.rigid2D;
                output.WriteLine($"ball: at {BallController.Instance.transform.position}, speed {body.velocity}");
                foreach (var h in UnityEngine.Object.FindObjectsOfType<HoopController>()) output.WriteLine($"hoop: at {h.transform.position}, basket {h.scoreChecker.transform.position}");
                foreach (var s in UnityEngine.Object.FindObjectsOfType<StarController>()) output.WriteLine($"star: at {s.transform.position}");
            }
        }
    }
}
