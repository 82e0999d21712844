/*
 * Counts time up or down each frame while running and shows it, rounded to a whole number, on an
 * optional label. Once the alert time is reached, the alert callback runs one time and the watch
 * stops. isTime is set only by InitializeAsCountup and InitializeAsCountdown, so one of them must
 * run before PushStart.
 */
using UnityEngine;
using System;

public class StopWatch : MonoBehaviour
{
	[SerializeField]
	private UILabel label;
	public UILabel Label{
		get {
			return label;
		}
	}
	public float time {get; private set;}
	private float startTime;
	private float alertTime;
	public bool isRunning {get; private set;}
	private delegate bool Predicate();
	private Predicate isTime;

	private bool isFinished;
	private bool isStarted;

	public Action<float> onUpdateCountdownTime;
	public Action<float> onUpdateCountdown;
	private Action onAlert;
	
	
	private void Update()
	{
		if (isRunning) {
			// isTime also advances time, so it must run exactly once per frame.
			if (isTime()) {
				// Showing alertTime rather than time hides any overshoot in the last frame.
				UpdateLabel(alertTime);
				OnAlert();
			}
			else {
				UpdateLabel(time);
			}
		}
	}

	private void UpdateLabel(float t)
	{
		if (label != null) {
			label.text = t.ToString("0");
		}
	}
	
	
	public void Initialize(float startTime)
	{
		isStarted = false;
		isRunning = false;
		time = startTime;
		this.startTime = startTime;
		UpdateLabel(startTime);
	}


	/// <summary>
	/// Counts up from startTime; the alert fires at the alertTime last set by SetTimer.
	/// </summary>
	public void InitializeAsCountup(float startTime = 0)
	{
		Initialize(startTime);
		isTime = new Predicate(IsTime);
	}

	/// <summary>
	/// Counts down to zero, with the alert at 0 calling action.
	/// </summary>
	public void InitializeAsCountdown(float time = 1, Action action = null)
	{
		Initialize(time);
		SetTimer(0f, action);
		isTime = new Predicate(IsTimeCountdown);
	}


	private bool IsTime()
	{
		time += Time.deltaTime;
		return time >= alertTime;
	}

	/// <summary>
	/// Time is clamped at zero. The rate is the fraction already used: starting from 60, a time of
	/// 15 reports 0.75.
	/// </summary>
	private bool IsTimeCountdown()
	{
		time -= Time.deltaTime;
		time = time < 0f ? 0f : time;
		if (onUpdateCountdownTime != null) {
			onUpdateCountdownTime(time);
		}
		OnUpdateCountdown(1f - (time/startTime));
		return time <= alertTime;
	}

	private void OnUpdateCountdown(float rate)
	{
		if (onUpdateCountdown != null) {
			onUpdateCountdown(rate);
		}
	}
	

	public void PushStart()
	{
		isStarted = true;
		isRunning = true;
	}

	/// <summary>
	/// Does nothing unless PushStart has been called since the last Initialize.
	/// </summary>
	public void UnPause()
	{
		if (!isStarted) return;
		isRunning = true;
	}

	public float Stop()
	{
		isRunning = false;
		return time;
	}


	public void SetTimer(float t, Action action = null)
	{
		alertTime = t;
		onAlert = action;
	}

	/// <summary>
	/// Shifts the current value, so in countdown mode a positive t adds time.
	/// </summary>
	public void Add(float t)
	{
		time += t;
	}
	
	
	private void OnAlert()
	{
		if (onAlert != null) {
			onAlert();
		}
		Stop(); // 一回だけ伝えたい
	}
}
