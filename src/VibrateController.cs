/*
 * Mirrors the saved vibration switch in status, which starts true until Start reloads and re-saves
 * it; ActiveVibrate vibrates the device only while it is on.
 */
using UnityEngine;

public class VibrateController : SingletonDontDestroy<VibrateController>
{
    private bool status = true;
    private void Start()
    {
        SetVibrate(DataUtil.GetVibrate());
    }

    public void SetVibrate(bool isVibrate)
    {
        status = isVibrate;
        DataUtil.SetVibrate(isVibrate);
    }
    
    public void ActiveVibrate()
    {
        if (status)
        {
            Handheld.Vibrate();
        }
    }
}
