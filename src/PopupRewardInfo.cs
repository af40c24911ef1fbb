/*
 * Shows a ball reward's mission and progress. SetUp stores the item and builds the view from its
 * IRewardChecker. OK closes the popup; try closes it and loads the game scene once the hide
 * finishes. Both buttons lock every button first.
 */
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupRewardInfo : PopupBase
{
    [SerializeField] public UIBall ball;
    [SerializeField] public Text missionText;
    [SerializeField] public Text progressText;
    [SerializeField] public Image progressBar;
    private BallItem item;

    public void SetUp(BallItem item)
    {
        this.item = item;
        InitInterface();
    }

    private void InitInterface()
    {
        ball.SetUp(item);
        var rewardChecker = item.GetComponent<IRewardChecker>();
        // Without a checker, mission and progress widgets keep whatever state they had.
        if (rewardChecker != null)
        {
            missionText.text = rewardChecker.GetRewardDetail();
            // A negative ratio hides the progress text and the bar's parent.
            if (rewardChecker.GetProgressRatio() >= 0)
            {
                progressText.gameObject.SetActive(true);
                progressBar.transform.parent.gameObject.SetActive(true);
                progressBar.fillAmount = rewardChecker.GetProgressRatio();
                // With current 3 and goal 10 the text reads "3/10", while the bar fill comes from
                // GetProgressRatio.
                progressText.text = rewardChecker.GetCurrentProgress() + "/" + rewardChecker.GetMissionGoal();
            }
            else
            {
                progressText.gameObject.SetActive(false);
                progressBar.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void OnTouchOKButton()
    {
        DisableAllButtons();
        Hide(null);
    }

    public void OnTouchTryButton()
    {
        DisableAllButtons();
        Hide(() =>
        {
            SceneUtil.LoadScene("GameScene");
        } );
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b => { b.interactable = false; });
    }
}
