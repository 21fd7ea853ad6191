// Stand-in for 2D Toolkit's sprite animator: there is no art, so a clip has no frames and completes on the next frame.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip {
}

public class tk2dSpriteAnimator : MonoBehaviour {

	/// <summary>
	/// Called when a played clip completes.
	/// </summary>
	[NonSerialized]
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	string clipName;
	tk2dSpriteAnimationClip clip;
	bool playing;
	int playFrame;

	/// <summary>
	/// Plays the current clip again.
	/// </summary>
	public void Play () {
		Play(clipName);
	}

	public void Play (string name) {
		clipName = name;
		clip = new tk2dSpriteAnimationClip();
		playing = true;
		playFrame = Time.frameCount;
	}

	public void Stop () {
		playing = false;
	}

	public bool IsPlaying (string name) {
		return playing && clipName == name;
	}

	void Update () {
		if (playing && Time.frameCount > playFrame) {
			playing = false;
			if (AnimationCompleted != null) {
				AnimationCompleted(this, clip);
			}
		}
	}
}
