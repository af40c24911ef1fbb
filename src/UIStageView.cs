/*
 * Stage screen that writes cleared stages as "done/total" text and as a fill bar each time it is
 * enabled; OK returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using EasyMobile;

public class UIStageView : MonoBehaviour {
    public TextMeshProUGUI doneStageText;
    public Image stageProgressBar;

    public void OnEnable() {
        int doneNumber = SingletonDontDestroy<GameManager>.Instance.userInfo.highestStage;
        int total = SingletonDontDestroy<LevelHolder>.Instance.listLevel.Count;
        doneStageText.text = doneNumber + "/" + total;
        // e.g. highestStage 5 of 20 levels shows 5/20 and fills 0.25.
        stageProgressBar.fillAmount = doneNumber / (float)total;
    }

    public void OnTouchOKButton() {
        Debug.Log(gameObject.name + ": OnTouchOKButton");
        SceneUtil.LoadScene("MainMenuScene");
    }

}
