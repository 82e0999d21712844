/*
 * Plays the on-screen state labels (ready and start, last throw, finish) and calls back when their
 * animations are done. Initialize hides every label sprite, sends each wrapper's finish to OnNext,
 * and shows a sprite only once its animation starts playing. ShowAndHide plays the show animation
 * and then the hide animation for the same state. Each phase counts finish events up to the number
 * of wrappers it started before the callback runs. After the hide phase, Stop disables every
 * sprite.
 */
using System;
using UnityEngine;

public class StateLabelController : MonoBehaviour
{
	public enum State { game_start, game_finish, game_throw_last }

	[SerializeField] private AnimationWrapper readyWrapper;
	[SerializeField] private AnimationWrapper startWrapper;
	[SerializeField] private AnimationWrapper lastWrapper;
	[SerializeField] private AnimationWrapper finishWrapper;

	private AnimationWrapper[] wrappers;
	/// <summary>
	/// Number of wrapper finish events the current phase waits for: two for game_start, which plays
	/// both ready and start, and one otherwise.
	/// </summary>
	private int requiredNext;
	private int nextCount;
	private bool hideAtEnd;
	private Action onFinish;

	public void Initialize()
	{
		wrappers = new AnimationWrapper[] {readyWrapper, startWrapper, lastWrapper, finishWrapper};
		foreach (var wrapper in wrappers) {
			wrapper.onFinish = OnNext;
			Enable(wrapper, false);
		}

		// The sprites stay disabled until their animation starts, so labels do not appear before
		// they are played.
		SetEnableOnPlay(readyWrapper);
		SetEnableOnPlay(startWrapper);
		SetEnableOnPlay(lastWrapper);
		SetEnableOnPlay(finishWrapper);
	}

	public void ShowAndHide(State state, Action finish)
	{
		Show(state, () => Hide(state, finish));
	}


	private void Show(State state, Action finish)
	{
		// Resetting the counter and callback here means a new Show replaces any phase that has not
		// finished yet.
		nextCount = 0;
		hideAtEnd = false;
		onFinish = finish;

		switch (state) {
		case State.game_start:
			requiredNext = 2;
			readyWrapper.Play(null, 1.3f);
			startWrapper.Play(null, 1.3f, 0.6f);
			TSoundManager.PlaySE(TSoundManager.seType.start);
			break;
		case State.game_throw_last:
			requiredNext = 1;
			lastWrapper.Play();
			TSoundManager.PlaySE(TSoundManager.seType.countdown);
			break;
		case State.game_finish:
			requiredNext = 1;
			finishWrapper.Play();
			break;
		}
	}

	/// <summary>
	/// Replays the same wrappers as Show with different arguments, and sets hideAtEnd so the labels
	/// are cleared once every wrapper finishes.
	/// </summary>
	private void Hide(State state, Action finish)
	{
		nextCount = 0;
		hideAtEnd = true;
		onFinish = finish;

		switch (state) {
		case State.game_start:
			requiredNext = 2;
			readyWrapper.Play(null, -3f);
			startWrapper.Play(null, -3f);
			break;
		case State.game_throw_last:
			requiredNext = 1;
			lastWrapper.Play(null, -0.85f);
			break;
		case State.game_finish:
			requiredNext = 1;
			finishWrapper.Play(null, -1f);
			break;
		}
	}

	private void OnNext()
	{
		nextCount++;
		// Runs only when the count equals requiredNext exactly, so further finish events in the
		// same phase do not call back again.
		if (requiredNext == nextCount) {
			if (hideAtEnd) {
				Stop();
			}
			if (onFinish != null) {
				onFinish();
			}
		}
	}


	public void Stop()
	{
		foreach (var wrapper in wrappers) {
			Enable(wrapper, false, true);
		}
	}


	private void SetEnableOnPlay(AnimationWrapper wrapper)
	{
		wrapper.onPlay = () => {
			Enable(wrapper, true);
		};
	}

	
	/// <summary>
	/// With stop set, the wrapper's animation is also stopped before its sprite is disabled.
	/// </summary>
	private void Enable(AnimationWrapper wrap, bool enable, bool stop = false)
	{
		if(stop) {
			wrap.Stop();
		}
		Sprite(wrap).enabled = enable;
	}

	private exSprite Sprite(AnimationWrapper wrap)
	{
		return wrap.gameObject.GetComponent<exSprite>();
	}
}
