/*
 * Maps each sound type to a clip on wake-up and plays the mapped clip as a sound effect on
 * request. The shared volume is set from the saved music setting at that time, and unmapped types
 * are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasketSoundManager : SingletonDontDestroy<BasketSoundManager> {

	public List<SoundStruct> sounds = new List<SoundStruct>();
	private Dictionary<SoundType, AudioClip> _soundMap = new Dictionary<SoundType, AudioClip>(); 

	protected override void AwakeEx() {
		SoundManager.SetVolume(DataUtil.GetMusic() ? 1f : 0f);

		sounds.ForEach (s => {
			// When two entries share a type, the later one overwrites the earlier.
			_soundMap[s.type] = s.clip;
		});
	}

	public void PlaySound(SoundType type){
		if (_soundMap.ContainsKey (type)) {
			Debug.Log ("BasketSoundManager OnPlay: " + type);
			SoundManager.PlaySFX (_soundMap[type]);
		}
	}

}
