using UnityEngine;
using System.Collections;


/// <summary>
/// 1ラウンドをまとめる｡タッチで弓を引いて串を撃ち、時間切れで結果画面を出す｡
/// </summary>
public class GameManager : MonoBehaviour
{
	[SerializeField] private SpitGun spitGun;
	[SerializeField] private GunController gunController;
	[SerializeField] private DangoGunKindBuffer kindBuffer;
	[SerializeField] private MoonZone moonZone;
	[SerializeField] private StateLabelController stateLabel;
	[SerializeField] private StopWatch stopWatch;
	[SerializeField] private GameObject resultPrefab;
	[SerializeField] private float reloadTime = 0.3f;
	[SerializeField] private float initialPullDistance = 0.5f;

	private StopWatch specialWatch;
	private StageParamManager.Stage stage;
	private bool isPlaying;
	private bool canShoot;
	private bool isPulling;
	private Vector3 pressPosition;


	public int currentScore {
		get { return moonZone.score; }
	}

	public string currentRank {
		get { return moonZone.rank; }
	}


	public void Initialize()
	{
		SingletonComponent<NotificationCenter>.Instance.Initialize();
		NotificationCenter.Entry(Notification.Type.addTime, gameObject, "AddTime");
		NotificationCenter.Entry(Notification.Type.activateSpecial, gameObject, "ActivateSpecial");
		SingletonComponent<StageParamManager>.Instance.Initialize();

		stage = StageParamManager.Stage.Easy;
		moonZone.Initialize();
		moonZone.SetOnMiss(() => ChangeStage(-1));
		moonZone.SetOnContinue(() => ChangeStage(1));
		moonZone.SetOnSpecial(StartSpecialCount);
		moonZone.Init(stage);

		kindBuffer.Initialize();
		spitGun.Initialize();
		spitGun.InitialPullDistance = initialPullDistance;
		spitGun.onCompleteReload = () => canShoot = isPlaying;
		gunController.Initialize(spitGun, true);
		stateLabel.Initialize();

		stopWatch.InitializeAsCountdown(Constants.gamingTime, OnTimeUp);
		specialWatch = MyUtil.GetOrAddComponent<StopWatch>(gameObject);
		isPlaying = false;
		canShoot = false;
		isPulling = false;
	}


	/// withLabel: スタートの表示が終わってから始める
	public void GameStart(bool withLabel)
	{
		if (withLabel) {
			stateLabel.ShowAndHide(StateLabelController.State.game_start, StartRound);
		}
		else {
			StartRound();
		}
	}


	private void StartRound()
	{
		isPlaying = true;
		stopWatch.PushStart();
		StartSpecialCount();
		gunController.StartStage(false, SingletonComponent<StageParamManager>.Instance.SelectParam(stage), kindBuffer);
		spitGun.Supply();
	}


	private void StartSpecialCount()
	{
		if (!isPlaying) return;
		specialWatch.InitializeAsCountdown(Constants.activateSpecialEverySeconds, () => {
			NotificationCenter.Emit(Notification.Type.activateSpecial);
			StartCoroutine(RestartSpecialCount());
		});
		specialWatch.PushStart();
	}


	/// StopWatchの知らせ(その後で止まる)が終わってから、次のフレームで数え直す
	private IEnumerator RestartSpecialCount()
	{
		yield return null;
		StartSpecialCount();
	}


	private void ActivateSpecial()
	{
		kindBuffer.ActivateSpecial();
	}


	private void AddTime()
	{
		stopWatch.Add(Constants.specialAddTime);
	}


	private void ChangeStage(int step)
	{
		if (!isPlaying) return;
		var next = (StageParamManager.Stage)System.Math.Max(0, System.Math.Min((int)stage + step, (int)StageParamManager.Stage.Hard));
		if (next == stage) return;
		stage = next;
		moonZone.Init(stage);
		gunController.StartStage(true, SingletonComponent<StageParamManager>.Instance.SelectParam(stage), kindBuffer);
		Debug.Log("Stage : " + stage);
	}


	private void Update()
	{
		if (!isPlaying || Time.timeScale == 0f) return;

		var position = ScreenToWorld(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && canShoot) {
			isPulling = true;
			pressPosition = position;
			spitGun.PullStart();
		}
		else if (Input.GetMouseButtonUp(0) && isPulling) {
			isPulling = false;
			canShoot = false;
			spitGun.Release();
			StartCoroutine(Reload());
		}
		else if (Input.GetMouseButton(0) && isPulling) {
			var drag = position - pressPosition;
			if (drag.magnitude > 0f) {
				spitGun.Pull(drag.magnitude, Vector3.zero.SetZ(MyUtil.Angle(position, pressPosition) - 90f));
				spitGun.SetForce(-drag);
			}
		}
	}


	private Vector3 ScreenToWorld(Vector3 screen)
	{
		return Camera.main.ScreenToWorldPoint(screen).SetZ(0f);
	}


	private IEnumerator Reload()
	{
		yield return new WaitForSeconds(reloadTime);
		if (isPlaying) {
			spitGun.Supply();
		}
	}


	private void OnTimeUp()
	{
		isPlaying = false;
		isPulling = false;
		canShoot = false;
		spitGun.ForceInvalidSpit();
		spitGun.Finish();
		gunController.StopNotify();
		specialWatch.Stop();
		stateLabel.ShowAndHide(StateLabelController.State.game_throw_last, () => StartCoroutine(WaitForFinish()));
	}


	private IEnumerator WaitForFinish()
	{
		while (spitGun.hasValidSpit()) {
			yield return null;
		}
		moonZone.OnFinish();
		moonZone.ScalingScore();
		stateLabel.ShowAndHide(StateLabelController.State.game_finish, ShowResult);
	}


	private void ShowResult()
	{
		int score = currentScore;
		bool isHighScore = score > SaveData.SystemSaveData.CurrentRankingPoint;
		if (isHighScore) {
			SaveData.SystemSaveData.CurrentRankingPoint = score;
			SaveData.Save();
		}

		var result = (Instantiate(resultPrefab) as GameObject).GetComponent<UIResultClear>();
		result.transform.parent = App.UI.transform;
		result.Open();
		result.SetScoreAndRank(score.ToString(), currentRank, isHighScore);
	}


	/// HUDのポーズボタン
	private void Pause()
	{
		if (!isPlaying) return;
		isPulling = false;
		Time.timeScale = 0f;
		App.UI.PauseMenu.Open();
	}


	public void Unpause()
	{
		Time.timeScale = 1f;
	}


	public void Release()
	{
		isPlaying = false;
		canShoot = false;
		isPulling = false;
		StopAllCoroutines();
		stopWatch.Stop();
		if (specialWatch != null) {
			specialWatch.Stop();
		}
		gunController.StopNotify();
		stateLabel.Stop();
		moonZone.OnFinish();
		spitGun.DestroySpit();
		iTween.Stop(spitGun.GetComponentInChildren<PositionProvider>().gameObject);
		foreach (Spit spit in FindSceneObjectsOfType(typeof(Spit))) {
			spit.Destroy();
		}
		foreach (Dango dango in FindSceneObjectsOfType(typeof(Dango))) {
			Destroy(dango.gameObject);
		}
	}
}
