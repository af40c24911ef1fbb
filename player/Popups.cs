/*
 * Builds in code one prefab for each of eleven popup classes, and Build returns them together.
 * Every builder starts from Popup<T>, which makes an 800 by 900 UI object named after the class
 * and passes it through Make.Prefab. The builder then makes the popup's labels, images and buttons
 * under it and stores them in the popup's public fields. Handlers are given as method names
 * through nameof, so renaming one on its popup class renames it here too, and removing one stops
 * this from compiling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The popup prefabs PopupManager is given, each named after its popup class, with their
    /// fields set and their buttons wired.
    /// </summary>
    public static class Popups
    {
        public static List<GameObject> Build()
        {
            // The order of this list does not matter for lookup, since PopupManager.Create finds a
            // prefab by name. Each class appears once, so each name matches one prefab.
            return new List<GameObject> { YesNo(), Message(), Continues(), EndGame(), EndGameClassic(), Reward(), RewardInfo(), StageInfo(), Pause(), Settings(), Loading() };
        }

        /// <summary>
        /// The name must be typeof(T).Name: PopupManager.Make&lt;T&gt; asks Create for that name,
        /// and Create picks the prefab whose name equals it. A popup built under another name finds
        /// no prefab to be made from.
        /// </summary>
        static T Popup<T>() where T : PopupBase => Make.Prefab(Make.Ui<T>(typeof(T).Name, null, 800, 900));

        static GameObject YesNo()
        {
            PopupYesNo p = Popup<PopupYesNo>();
            p.messageContentLabel = Make.Text("Message", p.transform);
            // Each label is made as a child of its button's transform, so the text moves and hides
            // with the button. For these two buttons the popup keeps only the label, not the
            // button.
            p.okLabel = Make.Text("Label", Make.Button("OK", p.transform, p, nameof(PopupYesNo.OnClick_OK)).transform);
            p.cancelLabel = Make.Text("Label", Make.Button("Cancel", p.transform, p, nameof(PopupYesNo.OnClick_Cancel), true).transform);
            return p.gameObject;
        }

        static GameObject Message()
        {
            PopupMessage p = Popup<PopupMessage>();
            p.messageContent = Make.Text("Message", p.transform);
            p.textDismiss = Make.Text("Label", Make.Button("OK", p.transform, p, nameof(PopupMessage.OnClick_Dismiss), true).transform);
            return p.gameObject;
        }

        static GameObject Continues()
        {
            PopupContinues p = Popup<PopupContinues>();
            p.timerFiller = Make.Image("Timer", p.transform, "TimerBar");
            Make.Button("OK", p.transform, p, nameof(PopupContinues.OnTouchOkButton));
            p.skipButton = Make.Button("Skip", p.transform, p, nameof(PopupContinues.OnTouchSkipButton), true);
            return p.gameObject;
        }

        static GameObject EndGame()
        {
            PopupEndGame p = Popup<PopupEndGame>();
            p.titleImage = Make.Image("Title", p.transform);
            p.nextButton = Make.Button("Next", p.transform, p, nameof(PopupEndGame.OnTouchNextButton));
            // There is one entry for each EndGameType value, each with its own title sprite, so a
            // value added to that enum needs its own entry here.
            p.titleInfo.Add(new EndgameTitleInfo { type = EndGameType.WIN, sprite = Make.Sprite("Title_StageClear") });
            p.titleInfo.Add(new EndgameTitleInfo { type = EndGameType.MISSION_FAILED, sprite = Make.Sprite("Title_Failed") });
            p.titleInfo.Add(new EndgameTitleInfo { type = EndGameType.TIME_OUT, sprite = Make.Sprite("Title_TimeOut") });
            return p.gameObject;
        }

        static GameObject EndGameClassic()
        {
            PopupGameEndClassic p = Popup<PopupGameEndClassic>();
            // Score, best score and stars are made with Make.Tmp, not Make.Text. Of the four
            // buttons below, only the video one is kept in a field.
            p.scoreText = Make.Tmp("Score", p.transform);
            p.bestScoreText = Make.Tmp("Best", p.transform);
            p.starsNumberText = Make.Tmp("Stars", p.transform);
            p.watchVideoBtn = Make.Button("Video", p.transform, p, nameof(PopupGameEndClassic.OnTouchWatchVideoCallback));
            Make.Button("Retry", p.transform, p, nameof(PopupGameEndClassic.OnTouchRetryButton));
            Make.Button("Rating", p.transform, p, nameof(PopupGameEndClassic.OnTouchRatingButton));
            Make.Button("Home", p.transform, p, nameof(PopupGameEndClassic.OnTouchHomeButton), true);
            return p.gameObject;
        }

        static GameObject Reward()
        {
            PopupReward p = Popup<PopupReward>();
            p.dimBackground = Make.Image("Dim", p.transform);
            // Only the GameObject of the glow image is kept, not the Image itself.
            p.glowObj = Make.Image("Glow", p.transform, "Glow").gameObject;
            p.ball = Make.UIBall("Ball", p.transform);
            p.hoop = Make.UIHoop("Hoop", p.transform);
            p.missionText = Make.Text("Mission", p.transform);
            Make.Button("Get", p.transform, p, nameof(PopupReward.OnTouchGetButton), true);
            return p.gameObject;
        }

        static GameObject RewardInfo()
        {
            PopupRewardInfo p = Popup<PopupRewardInfo>();
            p.ball = Make.UIBall("Ball", p.transform);
            p.missionText = Make.Text("Mission", p.transform);
            p.progressText = Make.Text("Progress", p.transform);
            // The bar is made as a child of a frame image, so it sits inside that frame. The frame
            // itself is kept in no field.
            p.progressBar = Make.Image("ProgressBar", Make.Image("ProgressFrame", p.transform).transform);
            Make.Button("OK", p.transform, p, nameof(PopupRewardInfo.OnTouchOKButton), true);
            Make.Button("Try", p.transform, p, nameof(PopupRewardInfo.OnTouchTryButton));
            return p.gameObject;
        }

        static GameObject StageInfo()
        {
            PopupStageInfo p = Popup<PopupStageInfo>();
            p.stageNotext = Make.Tmp("StageNumber", p.transform);
            p.levelInfoText = Make.Text("Detail", p.transform);
            p.playButton = Make.Button("Play", p.transform, p, nameof(PopupStageInfo.OnTouchPlayButton));
            Make.Button("Cancel", p.transform, p, nameof(PopupStageInfo.OnTouchCancelButton), true);
            return p.gameObject;
        }

        static GameObject Pause()
        {
            PopupPause p = Popup<PopupPause>();
            Make.Button("Resume", p.transform, p, nameof(PopupPause.OnTouchResumeButton), true);
            Make.Button("Home", p.transform, p, nameof(PopupPause.OnTouchBackToHomeButton));
            return p.gameObject;
        }

        static GameObject Settings()
        {
            PopupSettings p = Popup<PopupSettings>();
            p.music = Make.Toggle("Music", p.transform, p, nameof(PopupSettings.OnToggleMusicChange));
            p.vibrate = Make.Toggle("Vibrate", p.transform, p, nameof(PopupSettings.OnToggleVibrateChange));
            Make.Button("Home", p.transform, p, nameof(PopupSettings.OnTouchHomeButton), true);
            return p.gameObject;
        }

        static GameObject Loading()
        {
            PopupLoading p = Popup<PopupLoading>();
            // With NONE, PopupManager.GetAnimationsByType gives null, so PopupBase shows this
            // popup at once with no scale tween. On hide it also hands the popup back to the
            // manager at once.
            p.AnimationType = AnimationType.NONE;
            p.gameObject.AddComponent<CanvasGroup>();
            p.loadingText = Make.Text("Text", p.transform);
            p.animations = Make.Obj("Animation", p.transform, true);
            p.circleObjs = new GameObject[3];
            // Exactly three circles, named Circle1 to Circle3, go under the animation object,
            // matching the size of the array made just above.
            for (int i = 0; i < 3; i++) p.circleObjs[i] = Make.Image("Circle" + (i + 1), p.animations.transform).gameObject;
            p.spawnTimes = 0.2f;
            return p.gameObject;
        }
    }
}
