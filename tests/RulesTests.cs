/*
 * Tests single rules of the round in a loaded scene: the dango kind buffer, StopWatch, a gun's
 * timed throw, the score ranks, the pause menu, when specials come, and how a round ends. Time is
 * advanced by Engine.Run or the host's wait command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	class Reports : MIObserver<Gun>
	{
		public int count;
		public void OnNext(Gun gun) { count++; }
		public void OnCompleted() {}
	}

	[Fact]
	public void TheKindBufferGivesOneSpecialAtATime()
	{
		using (var play = new Play()) {
			var rabbits = play.Get<RabbitController>("Game/Rabbits");
			var guns = play.Find("Game/Rabbits").GetComponentsInChildren<DangoGun>();
			guns[0].SetParam(rabbits, Dango.Kind.Normal, Rabbit.Spot.left);
			guns[1].SetParam(rabbits, Dango.Kind.Normal, Rabbit.Spot.right);
			var buffer = play.Get<DangoGunKindBuffer>("Game/GunController");
			buffer.Initialize();
			buffer.Entry(new[] { Rabbit.Spot.left });
			Assert.Equal(Dango.Kind.Normal, buffer.GetKind(Rabbit.Spot.left));

			buffer.ActivateSpecial();
			buffer.Entry(new[] { Rabbit.Spot.right });
			Assert.Equal(Dango.Kind.Special, buffer.GetKind(Rabbit.Spot.right));
			// A second activation while the right spot still holds the special stays pending: the
			// left spot entered again gets Normal and the flag stays set.
			buffer.ActivateSpecial();
			buffer.Release(guns[0]);
			buffer.Entry(new[] { Rabbit.Spot.left });
			Assert.Equal(Dango.Kind.Normal, buffer.GetKind(Rabbit.Spot.left));
			Assert.True(buffer.IsActivatedSpecial);

			// Once both guns are released, the pending special goes to just one of the two spots
			// entered together, and the flag clears.
			buffer.Release(guns[0]);
			buffer.Release(guns[1]);
			buffer.Entry(new[] { Rabbit.Spot.left, Rabbit.Spot.right });
			Assert.Single(new[] { Rabbit.Spot.left, Rabbit.Spot.right }, s => buffer.GetKind(s) == Dango.Kind.Special);
			Assert.False(buffer.IsActivatedSpecial);
		}
	}

	[Fact]
	public void TheStopWatchCountsDownAddsPausesAndAlertsOnce()
	{
		using (var play = new Play()) {
			var watch = new GameObject("Watch").AddComponent<StopWatch>();
			int alerts = 0;
			watch.InitializeAsCountdown(2f, () => alerts++);
			watch.UnPause();
			Engine.Run(0.5f);
			// UnPause alone does not start the count; the time stays at 2 until PushStart.
			Assert.Equal(2f, watch.time);

			watch.PushStart();
			Engine.Run(1f);
			Assert.InRange(watch.time, 0.95f, 1.05f);
			watch.Stop();
			Engine.Run(1f);
			// Stop held the time near 1, so Add(1) makes about 2: 1.5 s leaves about 0.5 with no
			// alert, and the last second reaches zero and alerts once.
			watch.Add(1f);
			watch.UnPause();
			Engine.Run(1.5f);
			Assert.Equal(0, alerts);
			Engine.Run(1f);
			Assert.Equal(1, alerts);
			Assert.False(watch.isRunning);
		}
	}

	[Fact]
	public void AGunThrowsAfterTheReadyTimeOnTargetAndReportsAfterTheRecast()
	{
		using (var play = new Play()) {
			var rabbits = play.Get<RabbitController>("Game/Rabbits");
			var gun = play.Find("Game/Rabbits").GetComponentsInChildren<DangoGun>()[0];
			var param = new GunParam(new Vector3(0, 2, 0), 1f, 0.5f);
			param.bulletParams = new[] { new Gun.BulletParam((GameObject)Resources.Load("Prefabs/Dango")) };
			var reports = new Reports();
			gun.Subscribe(reports);
			gun.SetParam(rabbits, Dango.Kind.Special, Rabbit.Spot.left);
			gun.Initialize(param);
			gun.AutoShoot();

			// No dango yet 0.4 s past the throw delay, and exactly one by 0.7 s past it.
			Engine.Run(Constants.rabbitThrowDelayBase + 0.4f);
			Assert.Empty(Object.FindSceneObjectsOfType(typeof(Dango)));
			Engine.Run(0.3f);
			var dango = (Dango)Object.FindSceneObjectsOfType(typeof(Dango)).Single();
			Assert.Equal(Dango.Kind.Special, dango.kind);
			var landing = MyUtil.Physics.CalcThrowUpPosition(dango.transform.position, dango.rigidbody.velocity, 1f);
			Assert.True((landing - param.target).magnitude < 0.01f);

			// Counting from the start, no report has come by Constants.rabbitThrowDelayBase +
			// Constants.timeGunRecast + 0.5 s, and one has by 0.8 s past that sum.
			Engine.Run(Constants.timeGunRecast - 0.2f);
			Assert.Equal(0, reports.count);
			Engine.Run(0.3f);
			Assert.Equal(1, reports.count);
		}
	}

	[Fact]
	public void TheRankFollowsTheScoreThresholds()
	{
		using (var play = new Play()) {
			var score = play.Get<ScoreController>("Game/Score");
			score.Initialize();
			// Select is lazy, so the six AddScore calls run only inside ToArray, in order; the
			// totals 999, 1000, 1999, 2000, 2999 and 3000 give C, B, B, A, A and S.
			var ranks = new[] { 999, 1, 999, 1, 999, 1 }.Select(points => { score.AddScore(points); return score.Rank; });
			Assert.Equal(new[] { "C", "B", "B", "A", "A", "S" }, ranks.ToArray());
		}
	}

	[Fact]
	public void PauseStopsTheRoundAndItsMenuResumesRetriesUnfrozenOrGoesToTheTitle()
	{
		const string menu = "UI Root (2D) Portrait/Pause Menu";
		using (var play = new Play()) {
			play.StartRound();
			var timer = play.Get<StopWatch>("Game/HUD/Timer");
			play.Do("click Game/HUD/Button Pause");
			var paused = timer.time;
			play.Do("wait 2");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(paused, timer.time);

			play.Do("click " + menu + "/Button Resume", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(timer.time < paused - 0.9f);
			Assert.Null(play.Find(menu));

			// Retry is pressed 0.4 s after a shot; 5 s later timeScale is back to 1 and the new
			// round's timer reads between 25 and 29.5.
			play.Do("press 240 200", "drag 240 100", "lift", "wait 0.4", "click Game/HUD/Button Pause", "click " + menu + "/Button Retry", "wait 5");
			Assert.Equal(1f, Time.timeScale);
			Assert.InRange(timer.time, 25f, 29.5f);

			play.Do("click Game/HUD/Button Pause", "click " + menu + "/Button Title", "wait 2");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
			Assert.NotNull(play.Find("UI Root (2D) Portrait/Menu"));
			Assert.Empty(Object.FindSceneObjectsOfType(typeof(Dango)));
		}
	}

	[Fact]
	public void ASpecialComesEveryThirteenSecondsOfTheRound()
	{
		using (var play = new Play()) {
			play.StartRound();
			var timer = play.Get<StopWatch>("Game/HUD/Timer");
			System.Func<float, int> specialsBy = elapsed => {
				// Runs the engine until the timer shows Constants.gamingTime minus elapsed, so
				// elapsed is seconds of round time, and counts every special toss printed since
				// the Play began.
				Engine.Run(timer.time - (Constants.gamingTime - elapsed));
				return Engine.Log.Count(line => line.EndsWith("ready (toss_special)"));
			};
			Assert.Equal(0, specialsBy(12.5f));
			Assert.Equal(1, specialsBy(25.5f));
			Assert.Equal(2, specialsBy(Constants.gamingTime));
		}
	}

	[Fact]
	public void AfterTimeUpNoRabbitThrowsAgainAndTheResultWaitsForTheValidSpitInFlight()
	{
		const string result = "UI Root (2D) Portrait/Result(Clone)";
		using (var play = new Play()) {
			play.StartRound();
			play.Do("press 240 200", "drag 240 100", "lift", "wait 1", "hit 2");
			play.Do("wait " + (play.Get<StopWatch>("Game/HUD/Timer").time + 0.1f));
			Engine.Log.Clear();
			play.Do("wait 5");
			// Five seconds after time up the result still waits on the spit from the last shot.
			Assert.Null(play.Find(result));

			play.Do("enter", "enter", "wait 5");
			Assert.False(play.Printed("Rabbit") || play.Printed("Stage"));
			Assert.NotNull(play.Find(result));
		}
	}
}
