/*
 * Scores spits that reach the zone and turns score-controller chain events and thrower callbacks
 * into stage actions. Initialize must run first: it creates the perfect-action queue and
 * subscribes PerfectChain and MissChain, which OnFinish unsubscribes. Each perfect chain event
 * queues one balloon action, and each perfect spit that arrives later uses one of them. The SetOn
 * methods store the stage callbacks and bind each thrower's spit-type callbacks to the matching
 * private handlers, which reset or add counts on the score controller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class MoonZone : SphericZone
{
	[SerializeField] private ScoreController scoreController;
	[SerializeField] private List<ThrowToMoonZone> throwers;
	[SerializeField] private ScoreEffectController scoreEffectController;
	[SerializeField] private FlashController flashController;
	[SerializeField] private BalloonController balloonController;

	/// <summary>
	/// Filled by PerfectChain and drained by onTriggerEnter, one action per perfect spit, so queued
	/// actions wait until a perfect spit lands.
	/// </summary>
	private Queue<Action<Vector3>> perfectActionQueue;
	private Action onBackward;
	private Action forwardAction;
	private Action specialAction;

	
	public int score {
		get { return scoreController.Score; }
	}
	
	public string rank {
		get { return scoreController.Rank; }
	}


	/// <summary>
	/// Reached through TriggerEnter. Colliders without a Spit are ignored. Every stuck dango is
	/// scored, and the effect and flash show only when the spit has at least one dango.
	/// </summary>
	private void onTriggerEnter(Collider other)
	{
		var spit = other.GetComponent<Spit>();
		if (spit == null) return;

		var dangos = spit.CloneDangos();
		foreach (var dango in dangos) {
			scoreController.ApplyScore(dango);
		}

		spit.DeactivateFootprint();

		if (spit.DangoCount > 0) {
			scoreEffectController.UpdateScore(scoreController.Score);
			flashController.Blink();
		}
		
		// A perfect spit shows the queued perfect balloon; if the queue is empty, or the spit is
		// not perfect, a spit with dangos shows the plain balloon instead.
		if(spit.IsPerfect() && perfectActionQueue.Count > 0) {
			perfectActionQueue.Dequeue()(spit.transform.position);
		}
		else if(spit.DangoCount > 0) {
			balloonController.FadeIn(spit.transform.position);
		}

		// Parenting the spit to the zone keeps it here, and clearing IsValid means
		// SpitGun.hasValidSpit no longer counts it.
		spit.transform.parent = transform;
		spit.IsValid = false;
	}


	public void TriggerEnter(Collider other)
	{
		onTriggerEnter(other);
	}
	
	
	public void Initialize()
	{
		flashController.Initialize();
		scoreController.Initialize();
		scoreEffectController.Initialize();

		scoreController.onPerfect += PerfectChain;
		scoreController.onMiss += MissChain;
		perfectActionQueue = new Queue<Action<Vector3>>();
	}


	/// <summary>
	/// Easy uses 0.2, Normal 0.4 and Hard 0.6; any other stage value keeps the 0.1 default.
	/// </summary>
	public void Init(StageParamManager.Stage stage)
	{
		float blinkThreshold = 0.1f;
		switch (stage) {
		case StageParamManager.Stage.Easy:
			blinkThreshold = 0.2f;
			break;
		case StageParamManager.Stage.Normal:
			blinkThreshold = 0.4f;
			break;
		case StageParamManager.Stage.Hard:
			blinkThreshold = 0.6f;
			break;
		}
		flashController.SetBlinkThreshold(blinkThreshold);
	}


	public void SetOnMiss(Action action)
	{
		onBackward = action;
		throwers.ForEach(t => t.onEnterEmptySpit = () => OnEnterEmptySpit());
	}

	private void MissChain(int chain)
	{
		if (chain >= Constants.backwardStageMissChain) {
			onBackward();
		}
	}
	
	private void OnEnterEmptySpit()
	{
		scoreController.ResetPerfectChainCount();
		scoreController.AddMissCount();
	}


	public void SetOnNormal()
	{
		throwers.ForEach(t => t.onEnterNormalSpit = () => OnEnterNormalSpit());
	}

	private void OnEnterNormalSpit()
	{
		scoreController.ResetMissChainCount();
		scoreController.ResetPerfectChainCount();
	}


	public void SetOnContinue(Action act)
	{
		forwardAction = act;
		SetOnNormal();
		throwers.ForEach(a => a.onEnterPerfectSpit = () => OnEnterPerfectSpit());
	}

	/// <summary>
	/// Each perfect chain queues one perfect balloon. A special is announced on every multiple of
	/// activateSpecialEveryPerfectChain, and forwardAction runs on every chain at or above
	/// forwardStagePerfectChain, so SetOnContinue must have run before then.
	/// </summary>
	private void PerfectChain(int chain)
	{
		Action<Vector3> action = pos => balloonController.FadeIn(pos, true);
		perfectActionQueue.Enqueue(action);
		if(chain % Constants.activateSpecialEveryPerfectChain == 0) {
			NotificationCenter.Emit(Notification.Type.activateSpecial);
		}
		if(chain >= Constants.forwardStagePerfectChain) {
			forwardAction();
		}
	}

	private void OnEnterPerfectSpit()
	{
		scoreController.ResetMissChainCount();
		scoreController.AddPerfectCount();
	}
	

	public void SetOnSpecial(Action act)
	{
		specialAction = act;
		throwers.ForEach(a => a.onEnterSpecialSpit = () => OnEnterSpecial());
	}

	private void OnEnterSpecial()
	{
		if (specialAction != null) {
			specialAction();
		}
	}


	public void OnFinish()
	{
		scoreController.onPerfect -= PerfectChain;
		scoreController.onMiss -= MissChain;
	}
	
	
	public void ScalingScore()
	{
		scoreEffectController.ResultShow();
	}
}
