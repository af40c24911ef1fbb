/*
 * Button handlers for the in-game screen. Pause and screen taps are passed on to GameManager and
 * GameEventBroadcaster, and exit loads the main menu only after the yes answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIIngame : MonoBehaviour {
    public Text missionLabel;
    public Button interactButton;

    public void OnTouchPause() {
        SingletonDontDestroy<GameManager>.Instance.GamePause();
    }

    public void OnTouchExitGame() {
        SingletonDontDestroy<PopupManager>.Instance.ShowYesNo("Do you want to exit ?", string.Empty, string.Empty,
        () =>
        {
            SceneUtil.LoadScene("MainMenuScene");
        }
        , null);
    }
    public void OnUserTouchScreen() {
        SingletonDontDestroy<GameEventBroadcaster>.Instance.OnTouchScreen();
    }
}
