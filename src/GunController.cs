using UnityEngine;

using System.Collections.Generic;
using System.Linq;


public class GunController : ObserverComponent<Gun>
{
	[SerializeField] DangoGun[] guns; // Rabbit.Spotの順
	[SerializeField] RabbitController rabbitController;

	//-----------------------//

	SpitGun spitGun;
	bool randomPattern;
	StageParam stageParam;
	DangoGunKindBuffer kindBuffer;
	List<DangoGun> waveGuns = new List<DangoGun>();

	//-----------------------//

	/// spitGun: 波ごとの団子数を伝える先(nullで伝えない). randomPattern: 波ごとにパターンを選び直す.
	public void Initialize(SpitGun spitGun, bool randomPattern)
	{
		this.spitGun = spitGun;
		this.randomPattern = randomPattern;
		foreach(var gun in this.guns){
			gun.Subscribe(this);
		}
	}

	//-----------------------//

	/// keepWave: 投げている波はそのままで、次の波から新しいパラメータ. kindBuffer: スペシャル団子(nullで無し).
	public void StartStage(bool keepWave, StageParam stageParam, DangoGunKindBuffer kindBuffer)
	{
		this.stageParam = stageParam;
		this.kindBuffer = kindBuffer;
		if(keepWave && this.isRunning){
			return;
		}
		this.StopGuns();
		this.Run();
	}

	//-----------------------//

	public void ResetGuns()
	{
		this.StopGuns();
		this.Run();
	}

	//-----------------------//

	protected override void OnRunImpl()
	{
		this.StartWave();
	}

	protected override void OnStopNotifyImpl()
	{
		this.StopGuns();
	}

	protected override void OnNextImpl(Gun gun)
	{
		var dangoGun = (DangoGun)gun;
		if(this.kindBuffer != null){
			this.kindBuffer.Release(dangoGun);
		}
		this.waveGuns.Remove(dangoGun);
		if(this.waveGuns.Count == 0){
			this.StartCoroutine("CR_NextWave");
		}
	}

	/// 銃の知らせ(StopWatchの時間切れ)が終わってから、次のフレームで次の波
	System.Collections.IEnumerator CR_NextWave()
	{
		yield return null;
		this.StartWave();
	}

	//-----------------------//

	void StartWave()
	{
		if(this.randomPattern){
			this.stageParam.SetIndex(Random.Range(0, this.stageParam.Count));
		}
		var spots = Enumerable.Range(0, this.guns.Length).Select(i => (Rabbit.Spot)i)
			.Where(s => this.stageParam.Select(s) != null).ToArray();

		if(this.kindBuffer != null){
			this.kindBuffer.Entry(spots);
		}
		if(this.spitGun != null){
			this.spitGun.SetRequiredCount(spots.Length);
		}

		var dango = ResourceManager.Load("Prefabs/Dango") as GameObject;
		foreach(var spot in spots)
		{
			var gun = this.guns[(int)spot];
			var param = this.stageParam.Select(spot);
			param.bulletParams = new Gun.BulletParam[] { new Gun.BulletParam(dango) };

			gun.SetParam(this.rabbitController, this.kindBuffer != null ? this.kindBuffer.GetKind(spot) : Dango.Kind.Normal, spot);
			gun.Initialize(param);
			gun.AutoShoot();
			this.waveGuns.Add(gun);
		}
	}

	//-----------------------//

	void StopGuns()
	{
		this.StopCoroutine("CR_NextWave");
		foreach(var gun in this.waveGuns)
		{
			gun.StopAutoShoot();
			if(this.kindBuffer != null){
				this.kindBuffer.Release(gun);
			}
		}
		this.waveGuns.Clear();
	}
}
