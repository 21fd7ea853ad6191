// Stand-in for Sound Manager: no audio; clips are blank and a played sound is written to the log.
using UnityEngine;

public static class SoundManager {

	static bool muted;

	/// <summary>
	/// A blank clip named after the group.
	/// </summary>
	public static AudioClip LoadFromGroup (string group) {
		return new AudioClip(group);
	}

	public static void PlaySFX (AudioClip clip) {
		Debug.Log("PlaySFX " + clip.name);
	}

	public static void PlaySFX (AudioClip clip, float volume) {
		PlaySFX(clip);
	}

	public static bool IsMuted () {
		return muted;
	}

	/// <summary>
	/// Toggles the mute state.
	/// </summary>
	public static void Mute () {
		muted = !muted;
	}
}
