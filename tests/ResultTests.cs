using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	const string UI = "UI Root (2D) Portrait";
	const string Result = UI + "/Result(Clone)";
	const string Register = UI + "/Register Ranking";

	public static Play AtResult(params string[] before)
	{
		var play = new Play();
		// Commands given to AtResult run at the title before Start is clicked, so a caller can set
		// up the device or data first; the 40 s wait ends on the result screen.
		play.Do(before);
		play.Do("click " + UI + "/Menu/Button Start", "wait 40");
		return play;
	}

	[Fact]
	public void TheFirstRetryAsksForANameThenSavesItSendsTheRankingAndRetries()
	{
		using (var play = AtResult()) {
			int sent = play.Server.RankingRequests.Count;
			play.Do("click " + Result + "/Panel Rank/Button Retry");
			Assert.NotNull(play.Find(Register));
			Assert.NotNull(play.Find(UI + "/Fade"));

			play.Do("type " + Register + "/Input Player1", "click " + Register + "/Button OK");
			Assert.Null(play.Find(Register));
			// Reading the file rather than SaveData shows that OK also wrote PlayerPrefs to disk.
			Assert.Contains("\"9999_UserName\":\"Player1\"", File.ReadAllText(PlayerPrefs.FilePath));
			// The entry carries score=0 because nothing was stuck in the round AtResult played.
			Assert.Equal("ranking/entry?app_id=12&mode=HIGH_SCORE&name=Player1&score=0&market=googleplay", play.Server.RankingRequests.Last());

			play.Do("wait 5");
			Assert.Null(play.Find(Result));
			// A timer under 29 shows that the retried round is already counting down.
			Assert.True(play.Get<StopWatch>("Game/HUD/Timer").time < 29f);
			play.Do("wait 40");
			// Two more requests than at the start: the entry sent on OK and one more by the end of
			// the retried round.
			Assert.Equal(sent + 2, play.Server.RankingRequests.Count);
		}
	}

	[Fact]
	public void ANameMustBeAlphanumericAndTheAlertUnlocksTheDialog()
	{
		using (var play = AtResult()) {
			play.Do("click " + Result + "/Panel Rank/Button Title");
			// An empty name, an underscore, a surrogate pair and a space are each refused with the
			// Name Alert, whose own OK must close it before the next try.
			foreach (var name in new[] { "", "ab_c", "ab\uD83D\uDE00", "Player 1" }) {
				play.Do("type " + Register + "/Input " + name, "click " + Register + "/Button OK");
				Assert.NotNull(play.Find(Register + "/Name Alert"));
				play.Do("click " + Register + "/Name Alert/Button OK");
				Assert.Null(play.Find(Register + "/Name Alert"));
			}
			play.Do("type " + Register + "/Input abc123", "click " + Register + "/Button OK");
			Assert.Null(play.Find(Register));
			Assert.Equal("abc123", SaveData.SystemSaveData.UserName);
		}
	}

	[Fact]
	public void CancelClosesTheEntryAndTheTitleComesBack()
	{
		using (var play = AtResult()) {
			play.Do("click " + Result + "/Panel Rank/Button Title", "click " + Register + "/Button Cancel");
			Assert.Null(play.Find(Register));
			play.Do("wait 3");
			Assert.Equal(ApplicationManager.STATE.MENU, App.State.CurrentStateNo);
			Assert.NotNull(play.Find(UI + "/Menu"));
			Assert.Null(play.Find(Result));
			Assert.Null(play.Find(UI + "/Fade"));
			Assert.True(SaveData.SystemSaveData.RegisterFlag);
		}
	}

	[Fact]
	public void ThePrivacyPolicyReplacesTheHeaderWebViewOrTellsThatThereIsNoNetwork()
	{
		using (var play = AtResult()) {
			play.Do("click " + Result + "/Panel Rank/Button Retry", "click " + Register + "/Button Privacy Policy");
			Assert.True(play.Printed("Native: CloseWebView " + Property.ApiUrl + "recommend"));
			Assert.True(play.Printed("Native: OpenWebView " + Property.ApiUrl + "privacy_policy"));
			// With the log cleared, the next check can only pass on a line printed when the policy
			// is closed.
			Engine.Log.Clear();
			play.Do("click " + UI + "/Privacy Policy/Button Close");
			Assert.Null(play.Find(UI + "/Privacy Policy"));
			Assert.True(play.Printed("Native: OpenWebView " + Property.ApiUrl + "recommend"));

			// The dialog is still open here, so its Privacy Policy button can be clicked again
			// after the network goes off.
			play.Do("device network off", "click " + Register + "/Button Privacy Policy");
			Assert.True(play.Printed("Native: ShowMessage [Network error] Could not connect"));
			Assert.Null(play.Find(UI + "/Privacy Policy"));
		}
	}

	[Fact]
	public void TheStarPanelSendsTheRankingAndItsButtonsReachTheGameControllersHooks()
	{
		using (var play = AtResult()) {
			SaveData.SystemSaveData.UserName = "Player1";
			SaveData.SystemSaveData.CurrentRankingPoint = 500;
			play.Get<UIResultClear>(Result).SetScoreAndRank("500", 2, true);
			Assert.False(play.Printed("has no receiver"));
			// The request carries the 500 set just above, not the score of the round AtResult
			// played.
			Assert.EndsWith("score=500&market=googleplay", play.Server.RankingRequests.Last());
			Assert.NotNull(play.Find(Result + "/Panel Star"));
			Assert.Null(play.Find(Result + "/Panel Rank"));

			play.Do("click " + Result + "/Panel Star/Button Next Icon", "wait 2.1");
			Assert.True(play.Printed("Call : OnCompleteNextStageFadeIn"));
			play.Do("click " + Result + "/Panel Star/Button StageSelect Icon", "wait 1.1");
			Assert.True(play.Printed("Call : OnRequestStageSelectFadeStart"));
			Assert.True(play.Printed("Call : OnCompleteStageSelectFadeOut"));
			Assert.Null(play.Find(Result));
		}
	}

	[Fact]
	public void TheNameAndTheBestScoreAreThereInTheNextRun()
	{
		using (var play = new Play()) {
			SaveData.SystemSaveData.UserName = "Player1";
			SaveData.SystemSaveData.CurrentRankingPoint = 300;
			SaveData.Save();
			SaveData.SystemSaveData.UserName = "";
			SaveData.SystemSaveData.CurrentRankingPoint = 0;
			var file = PlayerPrefs.FilePath;
			// The PlayerPrefs stub reloads whenever FilePath differs from the file it last read,
			// so the load below sees only what Save wrote.
			PlayerPrefs.FilePath = file + ".next";
			// Moving rather than copying leaves one file, at the path Dispose deletes.
			File.Move(file, PlayerPrefs.FilePath);

			play.Host.Load("game");
			Assert.Equal("Player1", SaveData.SystemSaveData.UserName);
			Assert.Equal(300, SaveData.SystemSaveData.CurrentRankingPoint);
		}
	}

	[Fact]
	public void TheGameControllerMakesTheRankingsTexts()
	{
		using (var play = new Play()) {
			Assert.Equal("123", App.GameControl.CreateDispRankingData(123));
			SaveData.SystemSaveData.CurrentRankingPoint = 250;
			App.GameControl.SendMessage("OnRequestCreateMyHighScore");
			Assert.Equal("250", App.GameControl.RankingHighScore);
			// 1000 gives B, the same rank ScoreController's Rank shows at 1000 in RulesTests.
			Assert.Equal("B", App.GameControl.GetRankString(1000));
		}
	}
}
