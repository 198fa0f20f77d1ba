using System;
using System.Collections;
using UnityEngine;

public static class AnimationExtensions {
	// Plays the clip to its end, on unscaled time when useTimeScale is false, then calls onComplete.
	public static IEnumerator Play(this Animation animation, string clipName, bool useTimeScale, Action onComplete){
		AnimationState state = animation[clipName];
		float speed = state.speed;
		animation.Play(clipName);
		while(animation.IsPlaying(clipName)){
			if(!useTimeScale&&Time.timeScale>0){
				state.speed = speed/Time.timeScale;
			}
			yield return null;
		}
		state.speed = speed;
		if(onComplete!=null){
			onComplete();
		}
	}
}
