/*
 * Builds the boot scene from a GameData: it adds the managers in a fixed order, fills the item,
 * level, popup and sound holders from the data and from prefabs built here, and finally asks for
 * the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// The game's first scene: the objects that live across scenes, each made before those that use
    /// it as they wake, then the main menu.
    /// </summary>
    public static class BootScene
    {
        public static void Build(GameData data)
        {
            Make.Add<GameEventBroadcaster>("GameEventBroadcaster");
            Make.Add<BackButtonManager>("BackButtonManager");
            Make.Add<UserInteractManager>("UserInteractManager");

            // The holders take GameData's own lists, so they hold the same lists rather than
            // copies of the elements.
            ItemHolder items = Make.Add<ItemHolder>("ItemHolder");
            items.ballItems = data.balls;
            items.hoopItems = data.hoops;

            LevelHolder levels = Make.Add<LevelHolder>("LevelHolder");
            levels.classicLevel = data.classic;
            levels.listLevel = data.stages;

            // The game manager starts with the classic level as its level item, not a numbered
            // stage.
            Make.Add<GameManager>("GameManager")._levelItem = data.classic;
            Make.Add<AdManager>("AdManager");

            PopupManager popups = Make.Ui<PopupManager>("PopupManager", null, 1080, 1920);
            popups.popupPrefabs = Popups.Build();
            popups.dimBackground = Make.Ui<PopupDimBackground>("DimBackground", popups.transform, 1080, 1920);
            // The dim background is a child of the popup root and starts fully transparent.
            popups.dimBackground.GetComponent<CanvasGroup>().alpha = 0;

            BasketSoundManager sounds = Make.Add<BasketSoundManager>("BasketSoundManager");
            // One clip per SoundType, four in all, each named after its type.
            sounds.sounds = new List<SoundStruct>
            {
                new SoundStruct { type = SoundType.PERFECT, clip = new AudioClip("Perfect") },
                new SoundStruct { type = SoundType.GOAL, clip = new AudioClip("Goal") },
                new SoundStruct { type = SoundType.BOUNCE, clip = new AudioClip("Bounce") },
                new SoundStruct { type = SoundType.REWARD, clip = new AudioClip("Reward") }
            };

            Make.Add<VibrateController>("VibrateController");
            Make.Add<RewardController>("RewardController");

            // The main menu is requested only after every object above exists.
            SceneManager.LoadScene("MainMenuScene");
        }
    }
}
