/*
 * Specialises Gun for dango throwing: each gun is bound to one rabbit spot and one dango kind,
 * forwards its hooks to RabbitController animations, and stamps each supplied bullet with its
 * kind. SetParam must run before shooting, because every hook reads the controller it stores.
 */
using UnityEngine;



public class DangoGun : Gun
{
	public Dango.Kind kind { get; private set; }
	
	//-----------------------//

	public Rabbit.Spot spot { get; private set; }
	RabbitController rabbitController;
	
	//-----------------------//

	Dango CurrentDango{ get{ return this.currentBullet.GetComponent<Dango>(); } }
	public System.Action onShoot;
	
	//-----------------------//
	public void SetParam(RabbitController rabbitController, Dango.Kind kind, Rabbit.Spot spot)
	{
		this.rabbitController = rabbitController;
		this.kind = kind;
		this.spot = spot;

		this.rabbitController.SetAnimation(spot, kind);
	}
	
	//-----------------------//
	
	protected override void OnSupplyFinish()
	{
		// The supplied bullet must carry a Dango component, or this lookup fails.
		this.CurrentDango.Initialize(this.kind);
	}

	//-----------------------//
	
	protected override void OnReadyShootImpl()
	{
		this.rabbitController.ShowReadyFrame(this.spot);
	}
	
	//-----------------------//

	protected override void OnBeforeShootImpl(bool last)
	{
		if(last){
			this.rabbitController.PlayTossLast(this.spot);
		}
		else{
			this.rabbitController.PlayToss(this.spot);
		}
	}
	
	//-----------------------//
	
	protected override void OnShootImpl()
	{
		if(this.onShoot != null){
			this.onShoot();
		}
	}

	//-----------------------//
	protected override float GetThrowDelayForAnimation()
	{
		// This is the wait in seconds between starting the toss animation and releasing the
		// bullet.
		return 0.02f;
	}

	//-----------------------//

}
