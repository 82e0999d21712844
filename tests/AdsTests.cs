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
	public void TheAdsHideWhenTheRequestFails()
	{
		using (var play = new Play()) {
			Property.ApiUrl = "http://127.0.0.1:1/";
			play.Do("click UI Root (2D) Portrait/Menu/Button Start", "wait 40");
			Assert.NotNull(play.Find("UI Root (2D) Portrait/Result(Clone)"));
			Assert.Null(play.Find(Ads));
		}
	}
}
