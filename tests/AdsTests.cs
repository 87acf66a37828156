/*
 * Checks the ads through the log lines that begin with "Ad: ". A completed store purchase marks
 * the player premium and removes the no-ads and restore controls. It also hides the banner, and
 * the premium state survives a restart, after which later banner and interstitial calls add no ad
 * lines. Banners, rectangles and interstitials each cycle through a set of networks chosen by the
 * system culture.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests
{
	/// <summary>
	/// Returns the ad lines in the order they were logged. In .NET the regex dot stops at a
	/// newline, so each match is one log line.
	/// </summary>
	static string[] Ads(Play play) { return Regex.Matches(play.Log, "Ad: .*").Select(m => m.Value).ToArray(); }

	[Fact]
	public void TheStoreAnswersUnpaidAndOnlyACompletedPurchaseStopsTheAds()
	{
		using (Play play = new Play())
		{
			play.Run("click btn_noads");
			Assert.Contains("Transaction failed with error, code: 2", play.Log);
			Assert.False(play.Main.bPremium);
			Assert.NotNull(play.Find("btn_noads"));
			Assert.False(PlayerPrefs.HasKey("PREMIUM"));

			// Calls the store's completion callback directly with a purchased result for the
			// unlock product, because the click above only produced a failed transaction.
			IOSInAppPurchaseManager.OnTransactionComplete(new IOSStoreKitResult { ProductIdentifier = "YOUR_UNLOCK_PRODUCT_ID", State = InAppPurchaseState.Purchased });
			Assert.True(play.Main.bPremium);
			Assert.Null(play.Find("btn_noads"));
			Assert.Null(play.Find("btn_restore"));
			Assert.Null(play.Find("restore_cover"));
			Assert.Equal("Ad: AppLovin banner hidden", Ads(play).Last());

			play.Restart();
			// The premium flag is read back from prefs after the restart, so the removed button
			// stays gone even after the settings panel is opened and closed.
			Assert.Equal(1, PlayerPrefs.GetInt("PREMIUM"));
			Assert.True(play.Main.bPremium);
			Assert.Null(play.Find("btn_noads"));
			play.Run("click btn_settings");
			play.Run("click btn_close");
			Assert.Null(play.Find("btn_noads"));
			// Counts the ad lines so far, so that the next two calls can be shown to add none
			// while the player is premium.
			int shown = Ads(play).Length;
			play.Main.ShowBanner();
			play.Main.ShowFullAd();
			Assert.Equal(shown, Ads(play).Length);
		}
	}

	// AdMob numbers its banners across the whole run, so its numbers read as #.
	static string[] Ads(Play play, int skip) { return Ads(play).Skip(skip).Select(a => Regex.Replace(a.Substring(4), @"\d+", "#")).ToArray(); }

	[Theory]
	[InlineData("en-US", "AppLovin banner hidden,AdMob IABBanner # shown,AdMob # hidden,AppLovin banner shown")]
	[InlineData("ja-JP", "AppLovin banner hidden,nend NendAdBanner shown,nend NendAdBanner hidden,Zucks ZucksAdBanner shown,Zucks ZucksAdBanner hidden,AdMob IABBanner # shown,AdMob # hidden,AppLovin banner shown")]
	public void BannersRotateThroughTheRegionsNetworks(string culture, string expected)
	{
		using (Play play = new Play(culture))
		{
			Assert.Equal(new[] { "Ad: AppLovin banner shown" }, Ads(play));
			// Runs half as many cycles as there are expected entries, because each hide/show pair
			// logs two lines. For example, en-US expects 4 entries, so it runs 2 cycles.
			for (int i = 0; i < expected.Split(',').Length / 2; i++)
			{
				play.Main.HideBanner();
				play.Main.ShowBanner();
			}
			// Skips the banner shown at startup, which is asserted separately just above.
			Assert.Equal(expected.Split(','), Ads(play, 1));
		}
	}

	[Theory]
	[InlineData("en-US", "AdMob MediumRectangle # shown,AdMob # hidden,AdMob MediumRectangle # shown,AdMob # hidden,AdMob MediumRectangle # shown,AdMob # hidden")]
	[InlineData("ja-JP", "nend NendRectAd shown,nend NendRectAd hidden,Zucks ZucksRectBanner shown,Zucks ZucksRectBanner hidden,AdMob MediumRectangle # shown,AdMob # hidden")]
	public void RectanglesAndInterstitialsRotate(string culture, string expected)
	{
		using (Play play = new Play(culture))
		{
			for (int i = 0; i < 3; i++)
			{
				play.Main.ShowRectangleAd();
				play.Main.HideRectAd();
			}
			for (int i = 0; i < 3; i++) play.Main.ShowFullAd();
			// The interstitial lines alternate between two networks, and this holds for both
			// cultures.
			Assert.Equal(expected.Split(',').Concat(new[] { "AppLovin interstitial shown", "AdMob interstitial shown", "AppLovin interstitial shown" }), Ads(play, 1));
		}
	}
}
