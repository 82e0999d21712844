/*
 * Tests of the SNS menu opened from the title and result screens, checking the URLs passed to
 * OpenURL and the native calls written to the log for Twitter, Facebook, LINE and Google Plus.
 * Expected post texts are built from Message strings through Msg and escaped with
 * Uri.EscapeDataString before comparison. The result-screen cases use ResultTests.AtResult with
 * device commands that set the market and installed apps.
 */
using System;
using UnityEngine;
using Xunit;

public class SnsTests
{
	const string UI = "UI Root (2D) Portrait";
	const string SNS = UI + "/SNS";

	static string Msg(Message.Game_msg msg) { return Message.Get(msg); }

	[Fact]
	public void TheTitlesSnsMenuPostsTheNormalMessages()
	{
		using (var play = new Play()) {
			play.Do("click " + UI + "/Menu/Button SNS", "wait 0.5");
			// After 0.5 seconds the panel's x scale has reached 1 to 2 decimal places, and the
			// title menu shows no LINE or Google Plus button.
			Assert.Equal(1f, play.Find(SNS + "/Panel").transform.localScale.x, 2);
			Assert.Null(play.Find(SNS + "/Panel/Button Line"));
			Assert.Null(play.Find(SNS + "/Panel/Button GooglePlus"));

			play.Do("click " + SNS + "/Panel/Button Twitter");
			// Tweet text is the common message directly followed by the store URL, then a newline
			// and the hashtag.
			string tweet = Msg(Message.Game_msg.COMMON_SNS_MSG) + Msg(Message.Game_msg.ANDROID_URL) + "\n" + Msg(Message.Game_msg.SNS_HASH_TAG);
			Assert.True(play.Printed("OpenURL: https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(tweet)));
			Assert.True(play.Printed("Native: SNSTrackPageView /twitter"));

			play.Do("click " + SNS + "/Panel/Button Facebook");
			Assert.True(play.Printed("Native: postFacebook link=" + Msg(Message.Game_msg.ANDROID_URL) + " name=" + Msg(Message.Game_msg.GAME_TITLE)
				+ " description=" + Msg(Message.Game_msg.COMMON_SNS_MSG) + " picture=" + Property.ApiUrl + "icons/facebook.png"));

			play.Do("click " + SNS + "/Panel/Button Close", "wait 0.5");
			Assert.Null(play.Find(SNS));
		}
	}

	[Fact]
	public void TheResultsSnsMenuPostsTheScoreAndRankWhereTheMarketIsNotGooglePlay()
	{
		// The market is set to app_store and the LINE app is reported installed before reaching
		// the result screen.
		using (var play = ResultTests.AtResult("device market app_store", "device install jp.naver.line.android")) {
			play.Do("click " + UI + "/Result(Clone)/Panel Background/Button SNS", "wait 0.5", "click " + SNS + "/Panel/Button Line");
			// The result message carries score 0 and rank C between its three fixed parts.
			string result = Msg(Message.Game_msg.RESULT_SNS_00_MSG) + "0" + Msg(Message.Game_msg.RESULT_SNS_01_MSG) + "C" + Msg(Message.Game_msg.RESULT_SNS_02_MSG);
			Assert.True(play.Printed("OpenURL: line://msg/text/" + Uri.EscapeDataString(result + Msg(Message.Game_msg.ANDROID_URL))));
			Assert.True(play.Printed("Native: SNSTrackPageView /line"));

			play.Do("click " + SNS + "/Panel/Button Twitter");
			Assert.True(play.Printed("OpenURL: https://twitter.com/intent/tweet?text="
				+ Uri.EscapeDataString(result + Msg(Message.Game_msg.ANDROID_URL) + "\n" + Msg(Message.Game_msg.SNS_HASH_TAG))));
			play.Do("click " + SNS + "/Panel/Button Facebook");
			// Only the description part of the Facebook call is matched, and it holds the result
			// text instead of the common message.
			Assert.True(play.Printed(" description=" + result + " picture="));
		}
		// Without those device settings the result screen shows no SNS button at all.
		using (var play = ResultTests.AtResult()) {
			Assert.Null(play.Find(UI + "/Result(Clone)/Panel Background/Button SNS"));
		}
	}

	[Fact]
	public void GooglePlusSignsInFirstAndAFailureUnlocksTheButtons()
	{
		using (var play = new Play()) {
			play.Do("click " + UI + "/Menu/Button SNS");
			var sns = play.Get<UISNS>(SNS);
			// The lock is set by hand so the test can see that a failed sign-in releases it and
			// opens no Google Plus dialog.
			sns.ButtonLock = true;
			sns.SendMessage("OnPushGooglePlus");
			Assert.False(sns.ButtonLock);
			Assert.Null(play.Find(UI + "/Google Plus"));

			// Once sign-in succeeds, the same push opens the Google Plus dialog, whose Share
			// button posts the common message and URL.
			play.Do("device signin ok");
			sns.SendMessage("OnPushGooglePlus");
			play.Do("click " + UI + "/Google Plus/Button Share");
			string post = Msg(Message.Game_msg.COMMON_SNS_MSG) + Msg(Message.Game_msg.ANDROID_URL);
			Assert.True(play.Printed("Native: postGooglePlus " + post));

			// The log is cleared so that the result-mode post cannot be matched by the earlier
			// title-mode line.
			Engine.Log.Clear();
			sns.ResultMode = true;
			sns.SendMessage("OnPushGooglePlus");
			Assert.True(play.Printed("Native: postGooglePlus " + Msg(Message.Game_msg.RESULT_SNS_00_MSG)));
		}
	}
}
