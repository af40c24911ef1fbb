/*
 * Announces an unlocked reward. SetUp shows either the ball or the hoop view depending on the
 * item's runtime type. For a ball, it fills the mission text from the item's IRewardChecker. It
 * then starts an endless glow animation and plays the reward sound. The get button locks all
 * buttons, fades the dim image out and hides with the stored callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupReward : PopupBase
{
    [SerializeField] public Text missionText;
    [SerializeField] public UIBall ball;
    [SerializeField] public UIHoop hoop;
    [SerializeField] public GameObject glowObj;
    [SerializeField] public Image dimBackground;
    private Action dismissCallback;

    public void SetUp(object item, Action callback = null)
    {
        dismissCallback = callback;
        // An item that is neither type leaves both views as they were; a hoop leaves the mission
        // text unchanged.
        if (item is BallItem)
        {
            var ballItem = item as BallItem;
            hoop.gameObject.SetActive(false);
            ball.gameObject.SetActive(true);
            ball.SetUp(ballItem);
            missionText.text = ballItem.gameObject.GetComponent<IRewardChecker>().GetRewardDetail();
        }
        if (item is HoopItem)
        {
            hoop.gameObject.SetActive(true);
            ball.gameObject.SetActive(false);
            hoop.SetUp(item as HoopItem);
        }
        DoGlowAnimate();
        SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.REWARD);
    }

    private void DoGlowAnimate()
    {
        if (!glowObj) return;
        // SetLoops(-1) repeats forever: a full turn every 3 s, while the sequence pulses 1.2 to
        // 0.9 every 2 s.
        glowObj.transform
            .DORotate(new Vector3(0f, 0f, 360f), 3f, RotateMode.WorldAxisAdd)
            .SetLoops(-1);
        var sequence = DOTween.Sequence();
        sequence.Append(glowObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 1f));
        sequence.Append(glowObj.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 1f));
        sequence.SetLoops(-1);
    }

    public void OnTouchGetButton()
    {
        DisableAllButtons();
        // The 0.3 s fade starts alongside Hide rather than before it.
        dimBackground.DOFade(0.0f, 0.3f);
        Hide(dismissCallback);
    }

    private void DisableAllButtons()
    {
        GetComponentsInChildren<Button>().Foreach(b => { b.interactable = false; });
    }
}
