/*
 * Shows a stage's details and a play button that is disabled for locked stages; play hides with
 * the stored callback, cancel hides with none.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupStageInfo : PopupBase
{
    [SerializeField] public TextMeshProUGUI stageNotext;
    [SerializeField] public Text levelInfoText;
    [SerializeField] public Button playButton;
    private Action playCallback;

    public void SetUp(LevelItem item, bool isLocked, Action playCallback)
    {
        this.playCallback = playCallback;
        levelInfoText.text = item.levelDetail;
        // The stage number is the item's 1-based position in LevelHolder.listLevel: the third item
        // shows 3, and an item not in the list shows 0.
        stageNotext.text = BasketUtil.GetScoreText(SingletonDontDestroy<LevelHolder>.Instance.listLevel.IndexOf(item) + 1);
        playButton.interactable = !isLocked;
    }

    public void OnTouchCancelButton()
    {
        DisableAllButtons();
        Hide(null);
    }

    public void OnTouchPlayButton()
    {
        DisableAllButtons();
        Hide(playCallback);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b => { b.interactable = false; });
    }
}
