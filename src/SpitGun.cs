/*
 * Runs the bow-style launcher that holds, reloads and fires spits. Initialize sets up the gun with
 * the Spit prefab and no delay, then resets the bow and the list of active spits. Once the base
 * Gun has supplied a bullet, OnSupplyFinish registers and prepares the spit and starts a two-step
 * iTween reload. The first step rises to the rest position, and the second pulls back by
 * InitialPullDistance while UpdateBowString redraws the string, ending in onCompleteReload. Input
 * then drives Pull and Release, which fires the spit and routes its stick events to Sparkle. Any
 * spit still marked valid keeps hasValidSpit true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class SpitGun : Gun
{
	[SerializeField] private GunParam spitGunParam;
	[SerializeField] private Transform spot;
	[SerializeField] private PositionProvider posProvider;
	[SerializeField] private FlashController flashContrller;
	[SerializeField] private TimeBalloon addTimeBalloon;
	[SerializeField] private Transform arrowTail;
	[SerializeField] private BowController bowController;

	/// <summary>
	/// Stored here so that spits supplied later get the same count in OnSupplyFinish.
	/// </summary>
	private int requiredDangoCount;

	private readonly float spitShootPower = 50f;
	private readonly float shootDelay;
	private readonly float pullableDistanceMax = 5f;
	public float InitialPullDistance {get; set;}

	private float recastTimeBase = 1f;

	public Action onCompleteReload;

	private List<Spit> activeSpits = new List<Spit>();
	/// <summary>
	/// Reads the Spit component from the base Gun's current bullet; callers need a non-null
	/// currentBullet.
	/// </summary>
	private Spit CurrentSpit {
		get {
			return currentBullet.GetComponent<Spit>();
		}
	}


	public void Initialize()
	{
		var go = ResourceManager.Load("Prefabs/Spit") as GameObject;
		spitGunParam.bulletParams = new BulletParam[] {
			new BulletParam(go, 1f)
		};
		spitGunParam.delay = 0f;
		
		Initialize(spitGunParam);
		addTimeBalloon.Initialize();

		transform.eulerAngles = transform.eulerAngles.SetZ(0f);
		arrowTail.localPosition = arrowTail.localPosition.SetY(0f);
		bowController.Initialize();
		activeSpits.Clear();
	}
	
	
	protected override void OnShootImpl()
	{
		TSoundManager.PlaySE(TSoundManager.seType.shoot);
	}

	
	/// <summary>
	/// Also updates the spit already loaded, if there is one.
	/// </summary>
	public void SetRequiredCount(int count)
	{
		requiredDangoCount = count;
		if (currentBullet != null) {
			CurrentSpit.SetRequiredCount(count);
		}
	}
	
	
	/// <summary>
	/// The spit is valid but cannot stick to anything until Release makes it stickable.
	/// </summary>
	protected override void OnSupplyFinish()
	{
		activeSpits.Add(CurrentSpit);
		CurrentSpit.IsValid = true;
		CurrentSpit.SetStickable(false);
		CurrentSpit.SetRequiredCount(requiredDangoCount);
		posProvider.Initialize(currentBullet.transform);
		posProvider.transform.localPosition = posProvider.transform.localPosition.SetY(CurrentSpit.length / Constants.scale);
		posProvider.UpdatePosition();
		ReloadAnimation();
	}


	/// <summary>
	/// Starts five units below the rest position and moves up over a quarter of recastTimeBase,
	/// which is 0.25 s with the default of 1. iTween then calls ReloadAnimationBack by name with
	/// the end position.
	/// </summary>
	private void ReloadAnimation()
	{
		var endPos = posProvider.transform.position;
		Vector3[] path = new Vector3[] {endPos.MergeY(-5f), endPos};
		posProvider.transform.position = path[0];
		
		Hashtable ht = iTween.Hash(
			"name", "spitreload",
			"path", path,
			"time", recastTimeBase * 0.25f,
			"easetype", iTween.EaseType.easeInOutCubic,
			"oncompletetarget", gameObject,
			"oncompleteparams", endPos,
			"oncomplete", "ReloadAnimationBack");
		iTween.MoveTo(posProvider.gameObject, ht);
	}
	
	
	/// <summary>
	/// Pulls back from the rest position by InitialPullDistance over 0.15 s. Both steps share the
	/// tween name spitreload, and Finish stops every tween on the position provider.
	/// </summary>
	private void ReloadAnimationBack(Vector3 o)
	{
		Vector3[] path = new Vector3[] {o, o.MergeY(-InitialPullDistance)};
		posProvider.transform.position = path[0];
		
		Hashtable ht = iTween.Hash(
			"name", "spitreload",
			"path", path,
			"time", recastTimeBase * 0.15f,
			"easetype", iTween.EaseType.easeOutCubic,
			"onupdatetarget", gameObject,
			"onupdate", "UpdateBowString",
			"oncompletetarget", gameObject,
			"oncomplete", "OnCompleteReload");
		iTween.MoveTo(posProvider.gameObject, ht);
	}
	
	
	/// <summary>
	/// Called by name on every frame of the pull-back. The bow is pulled by the clamped screen
	/// distance between the spit tail and the gun, divided by the maximum.
	/// </summary>
	private void UpdateBowString()
	{
		RepositionArrowTail();
		var d = MyUtil.Screen.Distance2D(CurrentSpit.GetTail().position, transform.position);
		bowController.Pull(FixDistance(d) / pullableDistanceMax);
	}

	
	private void OnCompleteReload()
	{
		RepositionArrowTail();
		
		bowController.UpdateStringPoints();
		if (onCompleteReload != null) {
			onCompleteReload();
		}		
	}

	
	public void PullStart()
	{
	}
	
	
	/// <summary>
	/// For example, a distance of 7 is clamped to 5 and pulls the bow fully (1.0), while 2.5 pulls
	/// it to 0.5. The spit then sits d below its rest offset of length / Constants.scale.
	/// </summary>
	public void Pull(float distance, Vector3 angle)
	{
		var d = FixDistance(distance);
		bowController.Pull(d / pullableDistanceMax);
		transform.eulerAngles = angle;
		UpdateAngle(angle);
		posProvider.transform.localPosition = posProvider.transform.localPosition.SetY(-d + CurrentSpit.length / Constants.scale);
		RepositionArrowTail();
	}
	
	
	public void SetForce(Vector3 direction)
	{
		Force = direction.normalized * spitShootPower;
	}
	
	private void RepositionArrowTail()
	{
		arrowTail.position = CurrentSpit.GetTail().position.SetZ(arrowTail.position.z);
	}
	
	
	/// <summary>
	/// The position provider and bow are released even when no bullet is loaded. The gun's rotation
	/// is reset only after Shoot.
	/// </summary>
	public void Release()
	{
		posProvider.UpdatePosition();
		posProvider.Release();
		bowController.Release();
		if (currentBullet == null) return;
		
		CurrentSpit.onStick = Sparkle;
		CurrentSpit.SetStickable(true);
		Shoot();
		transform.eulerAngles = Vector3.zero;
	}


	public void DestroySpit()
	{
		posProvider.Release();
		bowController.Release();
		if (currentBullet == null) return;
		Destroy(currentBullet);
	}


	/// <summary>
	/// A perfect stick gets the perfect sparkle and any other stick a sparkle for its count; a
	/// Special dango also shows the add-time balloon.
	/// </summary>
	private void Sparkle(Dango dango, int count, bool isPerfect)
	{
		var pos = dango.transform.position;
		if (isPerfect) {
			flashContrller.PerfectSparkle(pos);
		}
		else {
			flashContrller.Sparkle(pos, count);
		}

		if (dango.kind == Dango.Kind.Special) {
			addTimeBalloon.Show(pos);
		}
	}

	
	private float FixDistance(float distance)
	{
		return distance > pullableDistanceMax ? pullableDistanceMax : distance;
	}


	protected override Vector3 FireSpot()
	{
		return spot.position;
	}


	/// <summary>
	/// True while any spit fired or loaded since Initialize still has IsValid set.
	/// </summary>
	public bool hasValidSpit()
	{
		return activeSpits.Where(s => s.IsValid).Count() > 0;
	}


	public void ForceInvalidSpit()
	{
		if (currentBullet != null) {
			CurrentSpit.IsValid = false;
		}
	}
	
	
	/// <summary>
	/// Release fires the loaded spit, if any, before the reload tween is stopped.
	/// </summary>
	public void Finish()
	{
		Release();
		iTween.Stop(posProvider.gameObject);
	}
}
