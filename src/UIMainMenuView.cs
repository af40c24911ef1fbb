/*
 * Drives the main menu. On start it shows the fraction of balls unlocked and the current ball
 * sprite, then plays the title intro. Most buttons log and then load a scene or open a URL. The
 * classic button instead sets the classic level on GameManager and moves the ball to the
 * background's centre while UIBall hides. It then shows a full-screen ad and loads the game scene
 * from that ad's callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenuView : MonoBehaviour {
    public float animateDuraion = 1;
    public Image ballProgressBar;
    public UIBall ball;
    public Image titleImage;
    public Image background;

    void Start() {
        int unlocked = SingletonDontDestroy<GameManager>.Instance.userInfo.unlockedBalls.Count;
        int total = SingletonDontDestroy<ItemHolder>.Instance.ballItems.Count;
        ballProgressBar.fillAmount = unlocked / (float)total;
        ball.ballImage.sprite = SingletonDontDestroy<ItemHolder>.Instance.GetBallItem(SingletonDontDestroy<GameManager>.Instance.userInfo.currentBallItemName).ball;
        Show();
    }

    public void Show() {
        // The title starts squashed and fully transparent, then bounces to normal scale while
        // fading in, both over animateDuraion.
        titleImage.transform.localScale = new Vector2(10, 0.01f);
        titleImage.transform.DOScale(new Vector3(1f, 1f, 1f), animateDuraion).SetEase(Ease.OutBounce);
        titleImage.color = new Color(1, 1, 1, 0);
        titleImage.DOFade(1, animateDuraion).SetEase(Ease.OutQuart);
    }

    public void Hide(System.Action callback = null) {
        RectTransform backgroundRect = background.GetComponent<RectTransform>();
        // The target is half the background rect's width and height, used directly as a position
        // for DOMove.
        ball.ballImage.transform.DOMove(new Vector2(backgroundRect.rect.width * 0.5f, backgroundRect.rect.height * 0.5f), Constant.START_GAME_DURATION);
        ball.Hide(callback);
    }

    public void OnTouchStageButton() {
        Debug.Log(gameObject.name + " - OnTouchStageButton");
        SceneUtil.LoadScene("StageScene");
    }

    public void OnTouchClassicButton() {
        Debug.Log(gameObject.name + " - OnTouchClassicButton");
        SingletonDontDestroy<GameManager>.Instance.SetLevelItem(SingletonDontDestroy<LevelHolder>.Instance.GetClassicLevel());
        // Loading is chained through callbacks, so the game scene opens only after the ball hides
        // and the ad closes.
        Hide(()=> {
            SingletonDontDestroy<AdManager>.Instance.ShowAdfull(()=> {
                SceneUtil.LoadScene("GameScene");
            });
        });
    }

    public void OnTouchMoreGameButton() {
        Debug.Log(gameObject.name + " - OnTouchMoreGameButton");
        Application.OpenURL(Constant.MOREGAME_URL);
    }

    public void OnTouchSettingButton() {
        Debug.Log(gameObject.name + " - OnTouchSettingButton");
        SingletonDontDestroy<PopupManager>.Instance.ShowSetting( DataUtil.GetMusic(),  DataUtil.GetVibrate());
    }

    public void OnTouchRatingButton() {
        Debug.Log(gameObject.name + " - OnTouchRatingButton");
        Application.OpenURL(Constant.RATING_URL);
    }

    public void OnTouchBallButton() {
        Debug.Log(gameObject.name + " - OnTouchBallButton");
        SceneUtil.LoadScene("InventoryScene");
    }
}
