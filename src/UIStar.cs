/*
 * Shows a star count in whichever of a legacy Text or TextMeshPro field is assigned and refreshes
 * it from star-change broadcasts while enabled.
 */
using EasyMobile;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIStar : MonoBehaviour {
    public Text text;
    public TextMeshProUGUI textMesh;

    public void Set(int number) {
        if (text) {
            text.text = BasketUtil.GetScoreText(number);
        }
        if (textMesh) {
            textMesh.text = BasketUtil.GetScoreText(number);
        }
    }

    void OnEnable() {
        GameEventBroadcaster.OnChangeStarNumberBroadcast += OnUpdateStar;
    }

    void OnDisable() {
        GameEventBroadcaster.OnChangeStarNumberBroadcast -= OnUpdateStar;
    }

    void OnUpdateStar(int number) {
        Set(number);
    }
}
