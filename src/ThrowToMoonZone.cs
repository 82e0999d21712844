/*
 * Catches spits entering the zone and sends each one to the moon once. It marks the spit, fires
 * the matching callbacks, then stops its physics, shrinks it and turns it. Finally it tweens the
 * spit onto the moon, whose TriggerEnter receives the spit's collider when the tween ends.
 */
using UnityEngine;

public class ThrowToMoonZone : CubicZone
{
	[SerializeField]
	private GameObject moon;
	
	public System.Action onEnterSpit;
	public System.Action onEnterNormalSpit;
	public System.Action onEnterPerfectSpit;
	public System.Action onEnterEmptySpit;
	public System.Action onEnterSpecialSpit;

	protected override void OnTriggerEnter(Collider other)
	{
		var spit = other.GetComponent<Spit>();
		
		if(spit == null)
			return;
		
		// ToMoon stops the same spit from being handled again while it is in flight.
		if(spit.ToMoon)
			return;
		
		spit.ToMoon = true;
		spit.SetStickable(false);
		
		OnEnterSpit();
				
		if(spit.HasSpecial)
			OnEnterSpecialSpit();
		
		// The special callback fires in addition to these. Exactly one of perfect, empty or normal
		// then fires, and perfect needs at least one dango.
		if(spit.DangoCount > 0 && spit.IsPerfect())
			OnEnterPerfectSpit();
		else if(spit.DangoCount == 0)
			OnEnterEmptySpit();
		else
			OnEnterNormalSpit();
		
		var position = GetTargetPosition(moon.transform.position, spit.transform.position);
		
		spit.rigidbody.Sleep();
		
		spit.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		spit.transform.eulerAngles = Vector3.zero.SetZ(MyUtil.Angle(spit.transform.position, position) - 90.0f);
		
		var parameters = iTween.Hash(
			"easetype",  iTween.EaseType.easeInCubic,
			"time", 1.0f,
			"position", position,
			"looptype", iTween.LoopType.none,
			"oncomplete", "TriggerEnter",
			"oncompletetarget", moon,
			"oncompleteparams", spit.collider
		);
							  
		spit.ActivateFootprint();
		iTween.MoveTo(spit.gameObject, parameters);
	}
	private void OnEnterSpit() {
		if(onEnterSpit!=null) {
			onEnterSpit.Invoke();
		}
	}
	private void OnEnterNormalSpit() {
		if(onEnterNormalSpit!=null) {
			onEnterNormalSpit.Invoke();
		}
	}
	private void OnEnterPerfectSpit() {
		if(onEnterPerfectSpit!=null) {
			onEnterPerfectSpit.Invoke();
		}
	}
	
	private void OnEnterEmptySpit() {
		if(onEnterEmptySpit!=null) {
			onEnterEmptySpit.Invoke();
		}
	}
	
	private void OnEnterSpecialSpit() {
		if(onEnterSpecialSpit!=null) {
			onEnterSpecialSpit.Invoke();
		}
	}
	
	/// <summary>
	/// Maps the spit position into the moon's area, with up to 0.1 of random jitter on x and y. x
	/// is divided by 5.8, and y is offset by 4.8 then divided by 3.7. A spit at (2.9, 8.5) lands
	/// about (0.5, 1.0) from the moon, 1 lower on z.
	/// </summary>
	private Vector3 GetTargetPosition(Vector3 moon, Vector3 spit)
	{
		//月の中の座標が統一されるようにしてる
		return moon.SetX(moon.x + spit.x / 5.8f + Random.Range(0.1f, -0.1f    )).SetY(moon.y + (spit.y - 4.8f) / 3.7f + Random.Range(0.1f, -0.1f)).SetZ(moon.z - 1.0f);
	}
}
