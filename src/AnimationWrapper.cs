using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// Animationの既定クリップを再生し、始まりと終わりを知らせる｡負のspeedは終わりから逆再生｡
/// </summary>
public class AnimationWrapper : MonoBehaviour
{
	public Action onPlay;
	public Action onFinish;

	private Action finish;
	private float speed;
	private float delay;


	public void Play(Action finish = null, float speed = 1f, float delay = 0f)
	{
		StopCoroutine("CR_Play");
		this.finish = finish;
		this.speed = speed;
		this.delay = delay;
		StartCoroutine("CR_Play");
	}


	private IEnumerator CR_Play()
	{
		float t = 0f;
		while (t < delay) {
			t += Time.deltaTime;
			yield return null;
		}

		if (onPlay != null) {
			onPlay();
		}
		string clip = animation.clip.name;
		animation.Stop();
		animation[clip].speed = speed;
		animation.Play(clip);
		while (animation.isPlaying) {
			yield return null;
		}

		var done = finish;
		if (onFinish != null) {
			onFinish();
		}
		if (done != null) {
			done();
		}
	}


	public void Stop()
	{
		StopCoroutine("CR_Play");
		animation.Stop();
	}
}
