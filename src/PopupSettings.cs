/*
 * Shows settings with music and vibrate toggles: SetUp mirrors the saved flags, and each change
 * saves through DataUtil and applies at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Vexe.Runtime.Extensions;

public class PopupSettings : PopupBase
{
    [SerializeField] public Toggle music;
    [SerializeField] public Toggle vibrate;

    public void SetUp(bool isMusicOn, bool isVibrateOn)
    {
        music.isOn = isMusicOn;
        vibrate.isOn = isVibrateOn;
    }

    public void OnToggleMusicChange(Toggle toggle)
    {
        DataUtil.SetMusic(toggle.isOn);
        // Music is all or nothing: volume 1 when on, 0 when off.
        SoundManager.SetVolume(toggle.isOn ? 1 : 0);
    }

    public void OnToggleVibrateChange(Toggle toggle)
    {
        DataUtil.SetVibrate(toggle.isOn);
        SingletonDontDestroy<VibrateController>.Instance.SetVibrate(toggle.isOn);
    }

    public void OnTouchHomeButton()
    {
        Hide(null);
    }
}
