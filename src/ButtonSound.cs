/*
 * Plays the configured sound type through the sound manager whenever the Button on the same object
 * is clicked; the listener is added in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour {

    public SoundType type;

    private void Start()
    {
        var button = this.gameObject.GetComponent<Button>();
        button.onClick.AddListener(PlaySound);
    }

    private void PlaySound()
    {
        BasketSoundManager.Instance.PlaySound(type);
    }
}
