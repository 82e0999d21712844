/*
 * Implements a launcher that instantiates a bullet from a weighted prefab list and pushes it with
 * an impulse, and also provides a timed auto-fire sequence. CR_AutoShoot waits on a StopWatch
 * countdown and then the parameter delay, calls the subclass hooks, shoots, and after a recast
 * countdown reports to the observer through Next. Initialize must run before any other call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class Gun : ObservableComponent<Gun>
{
	public Vector3 Force{ get; set; }
	public float Angle{ get; set; }

	//-----------------------//
	Magazine magazine;
	protected GameObject currentBullet;
	
	//-----------------------//
	GunParam param;
	StopWatch recastWatch;
	
	//-----------------------//
	
	public void Initialize(GunParam param)
	{
		this.param = param;
		this.magazine = new Magazine(param.bulletParams);
        // Reuses an existing StopWatch on this object or adds one. Both the throw countdown and
        // the recast countdown run on it.
        this.recastWatch = MyUtil.GetOrAddComponent<StopWatch>(this.gameObject);
	}
	
	//-----------------------//

	public bool HasBullet{
		get{ return this.currentBullet != null; }
	}

	//-----------------------//
	
	public void Supply()
	{
		// Keeps a held bullet instead of spawning a second one.
		if(this.currentBullet != null){
			return;
		}
		this.currentBullet = this.magazine.Supply(base.transform.position);
		this.OnSupplyFinish();
	}
	
	protected virtual void OnSupplyFinish()
	{
	}
	
	//-----------------------//
	
	public void UpdateAngle(Vector3 angle)
	{
		// Precondition: a bullet must be held.
		this.currentBullet.transform.eulerAngles = angle;
	}
	
	//-----------------------//

	public void Shoot()
	{
		if(this.currentBullet == null){
			return;
		}
		this.currentBullet.rigidbody.AddForce(this.Force, ForceMode.Impulse);
		
		// Dropping the reference lets the next Supply spawn a new bullet and makes HasBullet
		// false.
		this.currentBullet = null;
		
		this.OnShootImpl();
	}

	//-----------------------//
	
	public void SupplyAndShoot()
	{
		this.Supply();
		this.UpdateAngle(new Vector3(0, 0, this.Angle));
		this.Shoot();
		
	}
	//-----------------------//
	
	public Vector3 GetFireSpot()
	{
		return this.FireSpot();
	}
	
	protected virtual Vector3 FireSpot()
	{
		return this.transform.position;
	}
	//-----------------------//

	public void AutoShoot()
	{
		StartCoroutine("CR_AutoShoot");
	}
	
	public void StopAutoShoot()
	{
		StopCoroutine("CR_AutoShoot");
		// The watch is stopped as well, because the countdowns started by the coroutine run on it.
		this.recastWatch.Stop();
	}

	//-----------------------//
	float GetBeforeThrowTime()
	{
		return Constants.rabbitThrowDelayBase;
	}
	protected virtual float GetThrowDelayForAnimation()
	{
		return 0f;
	}
	
	//-----------------------//

	System.Collections.IEnumerator CR_AutoShoot()
	{
		var queue = new Queue<float>();
		// Only one delay is queued, so each AutoShoot throws once, and last is true on that throw.
		queue.Enqueue(this.param.delay);
		
		bool first = true;
		bool isReady;
        while(queue.Count > 0)
        {
			isReady = false;
			if(first){
				this.OnReadyShootImpl();
				first = false;
			}
			this.Force = this.param.CalcForce(this.FireSpot());
			// Force is fixed before a countdown of Constants.rabbitThrowDelayBase (0.85 s). The
			// countdown's callback flips isReady, which the loop below polls every frame.
			this.recastWatch.InitializeAsCountdown(this.GetBeforeThrowTime(), ()=>{
				isReady = true;
			});
			this.recastWatch.PushStart();
			
			while(!isReady){
				yield return null;
			}
			
			var delay = queue.Dequeue();
			float t = 0;
			while(t < delay){
				t += Time.deltaTime;
				yield return null;
			}
			
			this.OnBeforeShootImpl(queue.Count == 0);
			
			t = 0;
			delay = this.GetThrowDelayForAnimation();
			while(t < delay){
				t += Time.deltaTime;
				yield return null;
			}
			
            this.SupplyAndShoot();
			
        }

        // After a 1.5 s recast, the gun reports itself to its observer.
        this.recastWatch.InitializeAsCountdown(Constants.timeGunRecast, ()=>{
        	this.Next(this);
        });
        this.recastWatch.PushStart();
	}
	
	//-----------------------//

	protected virtual void OnShootImpl()
	{}
	
	protected virtual void OnReadyShootImpl()
	{}

	protected virtual void OnBeforeShootImpl(bool last)
	{}

	//-----------------------//
	[System.Serializable]
	public class Magazine
	{
		public Magazine(BulletParam[] bulletParams)
		{
			this.bulletParams = bulletParams;
		}

		//-----------------------//
		public BulletParam[] bulletParams { get; private set; }
		
		//-----------------------//
		
		public GameObject Supply(Vector3 position)
        {
			return Instantiate(this.Lottery(), position, Quaternion.identity) as GameObject;
        }

		//-----------------------//

		GameObject Lottery()
		{
			// This is a weighted pick. Example: rates 1 and 3 sum to 4, and r = 2.5 passes the
			// running total 1, then falls within 4, so the second prefab is returned.
			float sum = this.bulletParams.Select(p => p.rate).Sum();
			float r = Random.Range(0, sum);
			
			float ruiseki = 0f;
			for(int i = 0; i < this.bulletParams.Length; i++)
			{
				ruiseki += this.bulletParams[i].rate;
				if(r <= ruiseki){
					return this.bulletParams[i].originalPrefab;
				}
			}
			
			// Reached only when no prefab matched, for example with an empty list.
			return null;
		}
		//-----------------------//

	}

	
	//-----------------------//
	
	public class BulletParam
	{
		public BulletParam(GameObject original, float rate = 1)
		{
			this.originalPrefab = original;
			this.rate = rate;
		}
		public GameObject originalPrefab { get; private set; }
		public float rate{ get; private set; }
	}
	


}
