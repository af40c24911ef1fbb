/*
 * Represents one stage button. SetUp colours and numbers it from the level's list position and the
 * player's highest stage. A touch opens the stage info popup, whose confirm shows an ad and loads
 * the game scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class StageScrollView_Item_Item : MonoBehaviour
{
    public Image stageBackground;
    public TextMeshProUGUI stageText;
    public Color disableColor;
    public LevelItem item;
    public GameObject rewardObj;

    private bool isUnlocked;
 
    public void SetUp(LevelItem item = null)
    {
        // A null level hides the button and leaves its earlier state as it was.
        if (item == null)
        {
            gameObject.SetActive(false);
            return;
        }
        this.item = item;
        int itemIndex = SingletonDontDestroy<LevelHolder>.Instance.listLevel.IndexOf(item);
        // Stage numbers are 1-based: with highestStage 3, indices 0 to 2, shown as stages 1 to 3,
        // are unlocked.
        isUnlocked = itemIndex + 1 <= SingletonDontDestroy<GameManager>.Instance.userInfo.highestStage;
        stageBackground.color = isUnlocked ? item.difficultyColor : disableColor;
        stageText.color = isUnlocked ? Color.white : item.difficultyColor;
        stageText.text = (itemIndex + 1).ToString();
        // The reward marker shows when the level unlocks a ball or a hoop.
        rewardObj.SetActive(item.willUnlockBall != null || item.willUnlockHoop != null);
    }

    public void OnTouchItem()
    {
        Debug.Log("Just touch stage: " + item.name);
        // The popup is told whether the stage is locked. Its confirm requests the ad, whose
        // callback loads GameScene, and sets the level item that GameManager reads when that scene
        // starts.
        SingletonDontDestroy<PopupManager>.Instance.ShowStageInfo(item, !isUnlocked, () => {
            SingletonDontDestroy<AdManager>.Instance.ShowAdFullAfterSelectStage(() => {
                SceneManager.LoadScene("GameScene");
            });
            SingletonDontDestroy<GameManager>.Instance.SetLevelItem(item);
        });
    }
}
