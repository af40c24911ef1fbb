/*
 * Floating score label: it is placed over a world position in canvas coordinates, shows a streak
 * label and the points, then rises into place and destroys itself.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HoopScore : MonoBehaviour
{
    private const float APPEAR_DURATION = 1f;
    private const float SHOW_DURTION = 0.35f;

    public Text text;
    public Text pointText;

    public void ShowAtPosition(Vector3 worldPos, int perfectStreak, int score, RectTransform fullscreenBG)
    {
        Vector2 viewPos = Camera.main.WorldToViewportPoint(worldPos);
        // Viewport coordinates 0..1 become offsets from the center of fullscreenBG, e.g. x 0.75 on
        // a 1000-wide rect gives 250.
        Vector2 screenPos = new Vector2((viewPos.x * fullscreenBG.rect.width) - (fullscreenBG.rect.width * 0.5f),
            (viewPos.y * fullscreenBG.rect.height) - (fullscreenBG.rect.height * 0.5f));

        GetComponent<RectTransform>().anchoredPosition = screenPos;

        var sequence = DOTween.Sequence();

        Vector3 originLoc = transform.position;
        // Starts 50 world units below the placed spot so the tween rises into it.
        Vector3 deltaLoc = originLoc - new Vector3(0, 50, 0);
        transform.position = deltaLoc;

        // The streak is clamped to 1..6 and cast to the enum, so streaks above six reuse the sixth
        // name.
        PerfectScoreType type = (PerfectScoreType) Mathf.Clamp(perfectStreak, 1, 6);
        text.text = type.ToString().ToUpper();
        pointText.text = "+" + score;

        sequence.Append(transform.DOMove(originLoc, APPEAR_DURATION).SetEase(Ease.OutBack));
        // The 0.35 s wait is prepended, so the label holds still, then rises over 1 s, then is
        // destroyed.
        sequence.PrependInterval(SHOW_DURTION);

        sequence.AppendCallback(() => { Destroy(gameObject); });
    }
}
