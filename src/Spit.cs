/*
 * Collects dangos reported by its Tip, stacks their doubles along the spit and reports each stick
 * through onStick. Awake subscribes to the tip and turns off footprint emission. The spit is
 * perfect when the number of stuck dangos equals the required count set by the gun. Destroy
 * removes every stuck dango's object together with the spit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(CapsuleCollider))]
public class Spit : MonoBehaviour, MIObserver<Dango>
{
	[SerializeField] private Tip tip;
	public bool ToMoon {get; set;}
	public bool IsValid {get; set;}
	[SerializeField] private ParticleSystem footPrintSystem;

	public bool HasSpecial {get; private set;}

	private List<Dango> dangoList = new List<Dango>();
	private List<Transform> doubles = new List<Transform>();

	/// <summary>
	/// Step between stacked doubles, multiplied by Constants.scale.
	/// </summary>
	private float pierceAmount = -1f;
	private int requiredDangoCount;

	public Action<Dango, int, bool> onStick;
	public readonly float length = 2.5f;


	private void Awake()
	{
		tip.Subscribe(this);
		footPrintSystem.enableEmission = false;
		HasSpecial = false;
	}


	public int DangoCount {
		get {
			return dangoList.Count;
		}
	}
	
	
	public void SetRequiredCount(int count)
	{
		requiredDangoCount = count;
	}
	

	/// <summary>
	/// Compares counts only, so a spit stays perfect only while its dango count equals the required
	/// count exactly.
	/// </summary>
	public bool IsPerfect()
	{
		return requiredDangoCount == dangoList.Count;
	}


	public Transform GetTail()
	{
		return footPrintSystem.transform;
	}


	public void SetStickable(bool yes)
	{
		tip.Active = yes;
	}


	public void ActivateFootprint()
	{
		footPrintSystem.Play();
		footPrintSystem.enableEmission = true;
		foreach (var d in dangoList) {
			d.ToSmallSprite();
		}
	}

	public void DeactivateFootprint()
	{
		footPrintSystem.Stop();
		footPrintSystem.enableEmission = false;
	}

	public Dango[] CloneDangos()
	{
		return dangoList.ToArray();
	}


	#region MIObserver methods

	public void OnCompleted()
	{
	}

	public void OnNext(Dango d)
	{
		Stick(d);
		UpdateDangoPos();
	}

	#endregion


	public void Destroy()
	{
		// Iterates backwards and skips dangos that have already been destroyed.
		for (int i = dangoList.Count - 1; i >= 0; i--) {
			if (dangoList[i] == null) continue;
			Destroy(dangoList[i].gameObject);
		}

		Destroy(gameObject);
	}


	/// <summary>
	/// The newest double gets zero offset, and each older one gets one more step; with three
	/// doubles, index 0 gets two steps, index 1 one step and index 2 none.
	/// </summary>
	private void UpdateDangoPos()
	{
		var p = tip.transform.localPosition.MergeY(-0.5f);
		for (int i = 0; i < doubles.Count; i++) {
			doubles[i].localPosition = p.MergeY(pierceAmount * Constants.scale * (doubles.Count - 1 - i));
		}		
	}
	

	private void Stick(Dango dango)
	{
		// Guards against a dango or its double being stuck twice.
		if (dangoList.Contains(dango) || doubles.Contains(dango.TransformDouble)) return;
		if (dango.kind == Dango.Kind.Special) {
			HasSpecial = true;
		}

		dango.TransformDouble.parent = transform;
		dango.Stick();
		dangoList.Add(dango);
		doubles.Add(dango.TransformDouble);
		// IsPerfect is evaluated after the add, so the callback reports whether this dango
		// completed the required count.
		OnStick(dango, dangoList.Count, IsPerfect());

		// Counts one to six each have their own sound; a seventh or later dango plays none.
		if (dangoList.Count == 1) {
			TSoundManager.PlaySE(TSoundManager.seType.stick_dango);
		}
		else if (dangoList.Count == 2) {
			TSoundManager.PlaySE(TSoundManager.seType.stick_dango_02);
		}
		else if (dangoList.Count == 3) {
			TSoundManager.PlaySE(TSoundManager.seType.stick_dango_03);
		}
		else if (dangoList.Count == 4) {
			TSoundManager.PlaySE(TSoundManager.seType.stick_dango_04);
		}
		else if (dangoList.Count == 5) {
			TSoundManager.PlaySE(TSoundManager.seType.stick_dango_05);
		}
		else if (dangoList.Count == 6) {
			TSoundManager.PlaySE(TSoundManager.seType.stick_dango_06);
		}
	}


	private void OnStick(Dango dango, int count, bool isPerfect)
	{
		if (onStick != null) {
			onStick(dango, count, isPerfect);
		}
	}
}
