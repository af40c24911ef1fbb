// Stand-in for the SoundManager audio plug-in, in place of the sound device: it keeps the volume
// and writes each clip played, with that volume, to the log.
using UnityEngine;

public static class SoundManager
{
    static float volume = 1f;

    public static void SetVolume(float value) => volume = value;

    public static void PlaySFX(AudioClip clip) => Debug.Log("SoundManager: play " + clip.name + " at volume " + volume);
}
