/*
 * Sets up the inventory screen. It shows progress as unlocked balls plus hoops over all items,
 * shows the star count, and enables the reward-video button only while the network is reachable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIInventoryView : MonoBehaviour {
    public Image progresbar;
    public UIStar star;
    public Button watchVideo;

    void Start() {
        int unlocked = SingletonDontDestroy<GameManager>.Instance.userInfo.unlockedBalls.Count + SingletonDontDestroy<GameManager>.Instance.userInfo.unlockedHoops.Count;
        int total = SingletonDontDestroy<ItemHolder>.Instance.ballItems.Count + SingletonDontDestroy<ItemHolder>.Instance.hoopItems.Count;
        // The float cast gives a fraction; e.g. 3 of 12 items unlocked fills 0.25.
        progresbar.fillAmount = unlocked / (float)total;
        star.Set(SingletonDontDestroy<GameManager>.Instance.userInfo.stars);
        watchVideo.interactable = Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void OnTouchBackButton() {
        Debug.Log(gameObject.name + ": OnTouchBackButton");
        SceneUtil.LoadScene("MainMenuScene");
    }

    public void OnTouchWatchVideoButton() {
        // Disabled at once so a second tap cannot request another video; neither callback turns it
        // back on.
        watchVideo.interactable = false;
        SingletonDontDestroy<AdManager>.Instance.RequestRewardVideo(() =>
        {
            Debug.Log("Successfully get the reward added : 10 stars");
            int starNumber = SingletonDontDestroy<GameManager>.Instance.userInfo.stars;
            starNumber += 10;
            // The reward is read, raised by 10 and written back through UpdateStars rather than
            // changed in place.
            SingletonDontDestroy<GameManager>.Instance.UpdateStars(starNumber);
        }, () =>
         {
             SingletonDontDestroy<PopupManager>.Instance.ShowMessage("Watch video failed", "OK", null);
         }
        );
    }
}
