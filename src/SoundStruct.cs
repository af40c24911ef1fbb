using System;
using UnityEngine;

/// <summary>
/// One entry of BasketSoundManager's list: the clip played for a sound type.
/// </summary>
[Serializable]
public class SoundStruct
{
    public SoundType type;
    public AudioClip clip;
}
