/*
 * Checks the recommended-app icons on the result screen, what a click on one opens and tracks, and
 * that with the network off the round still ends with neither icons nor a ranking request.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
	const string Ads = "UI Root (2D) Portrait/Result(Clone)/Ads";

	[Fact]
	public void TheResultShowsTheRecommendedIconsSkipsOneThatIsNoImageAndOpensAClickedOne()
	{
		using (var play = ResultTests.AtResult()) {
			Assert.Equal("Moon Calendar", play.Get<TextMesh>(Ads + "/AdsIcon_0/Title").text);
			Assert.Null(play.Find(Ads + "/AdsIcon_1"));
			Assert.Equal("Rice Cake Timer", play.Get<TextMesh>(Ads + "/AdsIcon_2/Title").text);
			Assert.Null(play.Find(Ads + "/AdsIcon_3"));
			Assert.Equal(57, play.Get<UITexture>(Ads + "/AdsIcon_2").material.mainTexture.width);

			play.Do("click " + Ads + "/AdsIcon_2");
			Assert.True(play.Printed("OpenURL: " + Property.ApiUrl + "apps/2"));
			Assert.True(play.Printed("Native: TrackPageView /result_ad/Rice Cake Timer"));
		}
	}

	[Fact]
	public void WithNoNetworkTheAdsHideAndNoRankingIsReceived()
	{
		using (var play = new Play()) {
			SaveData.SystemSaveData.UserName = "Player1";
			// Counting before the round lets the last check show that this round added no ranking
			// request.
			int received = play.Server.RankingRequests.Count;
			// With the network off, every WWW the game makes during the round fails with an error.
			play.Do("device network off", "click UI Root (2D) Portrait/Menu/Button Start", "wait 40");
			Assert.NotNull(play.Find("UI Root (2D) Portrait/Result(Clone)"));
			Assert.Null(play.Find(Ads));
			Assert.True(play.Printed("Ranking : "));
			Assert.Equal(received, play.Server.RankingRequests.Count);
		}
	}
}
