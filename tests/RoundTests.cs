/*
 * Plays rounds through the host's input and wait commands and checks a whole round from title to
 * result, how the throw zone classes a spit, how perfect and empty spits move the stage and bring
 * a special, and the time a stuck special adds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoundTests
{
	const string UI = "UI Root (2D) Portrait";

	[Fact]
	public void ARoundPlaysFromTheTitleToTheResult()
	{
		using (var play = new Play()) {
			play.StartRound();
			Assert.True(play.Printed("Sound: start"));
			Assert.True(play.Printed("Rabbit left: toss") || play.Printed("Rabbit right: toss"));
			Assert.True(int.Parse(play.Get<UILabel>("Game/HUD/Timer/Label").text) < 30);

			play.Do("press 240 200", "drag 240 100", "lift", "wait 1", "hit 1", "enter", "wait 2");
			Assert.True(play.Printed("Sound: shoot"));
			Assert.True(play.Printed("Sound: stick_dango"));
			Assert.Equal(100, play.Get<ScoreController>("Game/Score").Score);
			Assert.NotNull(play.Find("Game/ScoreDisplay/offset/1"));

			// Clearing the log makes the next check need tosses from both rabbits within these 10
			// seconds.
			Engine.Log.Clear();
			play.Do("wait 10");
			Assert.True(play.Printed("Rabbit left: toss") && play.Printed("Rabbit right: toss"));
			play.Do("wait 25");
			Assert.True(play.Printed("Sound: countdown"));
			Assert.Equal("100", play.Get<UILabel>(UI + "/Result(Clone)/Panel Middle/Label Score").text);
			// 100 points is below 1000, the first score RulesTests finds ranked B, so the rank is
			// C.
			Assert.Equal("C", play.Get<UILabel>(UI + "/Result(Clone)/Panel Rank/Label Rank").text);
			Assert.NotNull(play.Find(UI + "/Result(Clone)/High Score"));
			Assert.Equal(100, SaveData.SystemSaveData.CurrentRankingPoint);
		}
	}

	[Fact]
	public void TheThrowZoneCountsEachSpitOnceAsPerfectNormalEmptyOrSpecial()
	{
		using (var play = new Play()) {
			var zone = play.Get<ThrowToMoonZone>("Game/ThrowZone");
			var seen = new List<string>();
			zone.onEnterPerfectSpit = () => seen.Add("perfect");
			zone.onEnterNormalSpit = () => seen.Add("normal");
			zone.onEnterEmptySpit = () => seen.Add("empty");
			zone.onEnterSpecialSpit = () => seen.Add("special");
			// Each spit enters the zone twice; every expected string holds only one entry's
			// callbacks, so the second entry is not counted.
			System.Func<Spit, string> enter = spit => {
				seen.Clear();
				zone.SendMessage("OnTriggerEnter", spit.collider);
				zone.SendMessage("OnTriggerEnter", spit.collider);
				return string.Join(",", seen);
			};
			// Play.Spit(required, kinds...): two Normal dango fill a spit needing two, which is
			// perfect, while the same two on a spit needing three make it normal.
			Assert.Equal("perfect", enter(Play.Spit(2, Dango.Kind.Normal, Dango.Kind.Normal)));
			Assert.Equal("normal", enter(Play.Spit(3, Dango.Kind.Normal, Dango.Kind.Normal)));
			Assert.Equal("empty", enter(Play.Spit(0)));
			// One Special on a spit needing one fires both the special and the perfect callback,
			// in that order.
			Assert.Equal("special,perfect", enter(Play.Spit(1, Dango.Kind.Special)));
		}
	}

	[Fact]
	public void PerfectSpitsMoveTheStageForwardEmptyOnesBackAndEveryThirdPerfectBringsASpecial()
	{
		using (var play = new Play()) {
			play.StartRound();
			var zone = play.Get<ThrowToMoonZone>("Game/ThrowZone");
			var manager = play.Get<GameManager>("Game/GameManager");
			var buffer = play.Get<DangoGunKindBuffer>("Game/GunController");
			var flash = play.Get<FlashController>("Game/Flash");

			zone.onEnterPerfectSpit();
			zone.onEnterPerfectSpit();
			Assert.Equal(StageParamManager.Stage.Hard, Play.Field(manager, "stage"));
			Assert.Equal(0.6f, Play.Field(flash, "flashThreshold"));
			Assert.False(buffer.IsActivatedSpecial);
			// The third perfect spit turns on the special in the kind buffer; the first two
			// already moved the stage to Hard.
			zone.onEnterPerfectSpit();
			Assert.True(buffer.IsActivatedSpecial);

			zone.onEnterEmptySpit();
			Assert.Equal(StageParamManager.Stage.Normal, Play.Field(manager, "stage"));
			// After the empty spit dropped the stage to Normal, a normal spit in between does not
			// stop two perfect ones from raising it to Hard again.
			zone.onEnterNormalSpit();
			zone.onEnterPerfectSpit();
			zone.onEnterPerfectSpit();
			Assert.Equal(StageParamManager.Stage.Hard, Play.Field(manager, "stage"));
		}
	}

	[Fact]
	public void AStuckSpecialAddsTimeThroughTheTimeBalloon()
	{
		using (var play = new Play()) {
			play.StartRound();
			play.Do("press 240 200", "drag 240 100", "lift");
			((GameObject)Object.Instantiate(Resources.Load("Prefabs/Dango"))).GetComponent<Dango>().Initialize(Dango.Kind.Special);
			var before = play.Get<StopWatch>("Game/HUD/Timer").time;
			play.Do("hit 1", "wait 1");
			Assert.True(play.Find("Game/Flash/Sparkle").GetComponent<ParticleSystem>().isPlaying || play.Find("Game/Flash/Perfect Sparkle").GetComponent<ParticleSystem>().isPlaying);
			Assert.InRange(play.Get<StopWatch>("Game/HUD/Timer").time, before + 1.9f, before + 2.1f);
		}
	}
}
