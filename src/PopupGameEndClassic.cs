/*
 * Shows the classic mode's game-over results: score, best score and earned stars, each formatted
 * by BasketUtil.GetScoreText. The watch-video button is enabled only while the device reports some
 * internet reachability. A finished reward video adds the earned stars to the user's total through
 * GameManager. Home hides the popup, then shows a full-screen ad, then loads the main menu.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupGameEndClassic : PopupBase
{
    [SerializeField] public TextMeshProUGUI scoreText;
    [SerializeField] public TextMeshProUGUI bestScoreText;
    [SerializeField] public TextMeshProUGUI starsNumberText;
    [SerializeField] public Button watchVideoBtn;
    private Action retryCallback;
    private Action nextCallback;
    private int currentAddStars;

    protected override void Awake()
    {
        base.Awake();
    }

    public void SetUp(int score, int bestScore, int stars)
    {
        currentAddStars = stars;
        if (scoreText)
        {
            scoreText.text = BasketUtil.GetScoreText(score);
        }

        if (bestScoreText)
        {
            bestScoreText.text = BasketUtil.GetScoreText(bestScore);
        }

        if (starsNumberText)
        {
            starsNumberText.text = BasketUtil.GetScoreText(stars);
        }

        watchVideoBtn.interactable = Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void SetRetryCallback(Action callback)
    {
        retryCallback = callback;
    }

    public void OnTouchRetryButton()
    {
        HidePopUp(retryCallback);
    }

    public void OnTouchWatchVideoCallback()
    {
        // Locked before the request so repeat taps can't start a second video; neither outcome
        // turns it back on.
        watchVideoBtn.interactable = false;
        SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(() =>
        {
            // With 40 stars saved and currentAddStars 5, UpdateStars receives 45.
            var stars = SingletonDontDestroy<GameManager>.Instance.userInfo.stars;
            stars += currentAddStars;
            SingletonDontDestroy<GameManager>.Instance.UpdateStars(stars);
            if (starsNumberText)
            {
                starsNumberText.text = BasketUtil.GetScoreText(currentAddStars);
            }
        }, () =>
        {
            SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Watch video failed", "OK", null);
        });
    }

    public void OnTouchRatingButton()
    {
        Application.OpenURL(Constant.RATING_URL);
    }

    public void OnTouchHomeButton()
    {
        // Order is hide, then the full-screen ad, then the scene load inside the ad's callback.
        HidePopUp(() =>
        {
            SingletonDontDestroy<AdManager>.Instance.ShowAdfull(() =>
            {
                SceneUtil.LoadScene("MainMenuScene");
            });
        });
    }

    private void HidePopUp(Action callback)
    {
        Hide(callback);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b => { b.interactable = false; });
    }
}
