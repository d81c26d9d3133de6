/*
 * End-to-end checks of the menus. Each test runs the built host as its own process through Play,
 * with a fresh save file, types commands and matches what the host prints. Yellow and Gray are the
 * colour strings the host prints for the selected page dot and for the other dots.
 */
using Xunit;
using static Play;

public class MenuTests
{
	const string Yellow = "RGBA(1.000, 0.920, 0.016, 1.000)", Gray = "RGBA(0.500, 0.500, 0.500, 1.000)";

	[Fact]
	public void BootStartsAdsAnalyticsCrossPromotionAndOpensStart ()
	{
		string o = Run (Save (), "show");
		foreach (string call in new[] { "[ad] Init", "[ad] CreateAdBanner LowerCenter BANNER", "[ad] LoadInterstitialAd",
			"[umeng] StartWithAppKeyAndChannelId YOUR_UMENG_ANDROID_APP_KEY Google Play",
			"currentActivity.runOnUiThread(runnable)", "ZYCrossPromotion.init()", "[android] enableImmersiveMode" })
			Assert.Contains (call, o);
		Assert.Contains ("scene Start", Output (o, "show"));
	}

	[Fact]
	public void StartScreenPlaysMusicAsksSdkOnBackAndOpensSelectLevel ()
	{
		string o = Run (Save ("PlayerGold 250"), "key Escape", "click StartButton", "show");
		Assert.Contains ("[sound] GameMusice (loop)", o);
		// The "\n" pins the SDK back call and the exit prompt as consecutive printed lines.
		Assert.Contains ("ZYCrossPromotion.onBackPressed()\n[android] com.jcyggame.crosspromotion.ZYCrossPromotion.showExitCP()", Output (o, "key Escape"));
		Assert.Contains ("[sound] UI Button Click", Output (o, "click StartButton"));
		Assert.Contains ("scene SelectLevel", Output (o, "show"));
		// Save turns "PlayerGold 250" into the tab-separated line that PlayerPrefs reads, so the
		// map shows 250 gold.
		Assert.Equal ("250", Shown (Output (o, "show"), "PlayerGold"));
	}

	[Fact]
	public void ShopBrowsesBuysAndKeepsThePurchaseAcrossARestart ()
	{
		string save = Save ("PlayerGold 300");
		// PreviousButton brings up Hunter, priced 200. No Select label shows until Hunter is
		// bought, and buying takes 200 from 300.
		string run = Run (save, "click StartButton", "click PreviousButton", "show", "click BuyButton", "show");
		string o = Output (run, "show", 0);
		Assert.Equal ("Hunter", Shown (o, "WeaponName"));
		Assert.Equal ("200", Shown (o, "WeaponPrice"));
		Assert.Null (Shown (o, "SelectButton/Label"));
		o = Output (run, "show");
		Assert.Equal ("100", Shown (o, "PlayerGold"));
		Assert.Null (Shown (o, "WeaponPrice"));
		Assert.Equal ("Select", Shown (o, "SelectButton/Label"));
		// Buying the same weapon twice charges once, so 500 - 200 leaves 300.
		o = Output (Run (Save ("PlayerGold 500"), "click StartButton", "click PreviousButton", "click BuyButton", "click BuyButton", "show"), "show");
		Assert.Equal ("300", Shown (o, "PlayerGold"));

		// The same save file is reused, so the purchase and the 100 gold left by the first run
		// carry over. Once Hunter is selected, the round fires with Hunter.
		run = Run (save, "click StartButton", "show", "click NextButton", "click NextButton", "click SelectButton", "click GoButton", "click StartButton", "click FireButton");
		o = Output (run, "show");
		Assert.Equal ("Hunter", Shown (o, "WeaponName"));
		Assert.Equal ("100", Shown (o, "PlayerGold"));
		Assert.Contains ("[sound] Hunter Fire", Output (run, "click FireButton"));
	}

	[Fact]
	public void BuyWithoutEnoughGoldChangesNothingAndAnUnboughtWeaponCannotBeSelected ()
	{
		// 150 is short of the 200 price, so the gold and the price stay and SelectButton never
		// appears. The host reports the click as having no button.
		string run = Run (Save ("PlayerGold 150"), "click StartButton", "click NextButton", "click BuyButton", "click SelectButton", "show"), o = Output (run, "show");
		Assert.Equal ("150", Shown (o, "PlayerGold"));
		Assert.Equal ("200", Shown (o, "WeaponPrice"));
		Assert.Null (Shown (o, "SelectButton/Label"));
		Assert.Contains ("no button SelectButton", run);
	}

	[Fact]
	public void LevelMapShowsLocksAndCentresTheHighestOpenLevel ()
	{
		// An empty save opens only the first level of the first group, so page 1 is centred and
		// its dot is yellow.
		string o = Output (Run (Save (), "click StartButton", "show"), "show");
		Assert.Equal ("Level1", Shown (o, "Page1/Level1/Label"));
		Assert.NotNull (Shown (o, "Page1/Level2/Lock"));
		Assert.Null (Shown (o, "Page1/Level2/Label"));
		Assert.NotNull (Shown (o, "Page2/Level1/Lock"));
		Assert.Equal (Yellow, Shown (o, "Dot1"));
		Assert.Equal (Gray, Shown (o, "Dot2"));
		Assert.Equal ("[Forest]", Shown (o, "GroupName"));

		// Keys follow group * 100 + level: "1" opens Forest's Level2 and "100" opens Snow's
		// Level1, so the map centres on page 2.
		string run = Run (Save ("1 Open", "100 Open"), "click StartButton", "show", "click Page1/Level2", "show");
		o = Output (run, "show", 0);
		Assert.Equal ("Level2", Shown (o, "Page1/Level2/Label"));
		Assert.Equal ("Level1", Shown (o, "Page2/Level1/Label"));
		Assert.Equal ("[Snow]", Shown (o, "GroupName"));
		Assert.Equal (Gray, Shown (o, "Dot1"));
		Assert.Equal (Yellow, Shown (o, "Dot2"));
		Assert.Contains ("[sound] UI Level Button", Output (run, "click Page1/Level2"));
		// Clicking Page1/Level2 opens its panel, which shows Forest, a Wolf task and an award of
		// 200.
		o = Output (run, "show");
		Assert.Equal ("[Forest]", Shown (o, "GroupName"));
		Assert.Contains ("Wolf", Shown (o, "TaskInfo"));
		Assert.Equal ("200", Shown (o, "AwardGold"));
	}

	[Fact]
	public void LevelPanelGoesBackAndPlaysOnlyAnOpenLevel ()
	{
		// Level2 is locked in an empty save, so Go stays on SelectLevel, while the open Level1
		// leads into Hunt.
		string run = Run (Save (), "click StartButton", "click Page1/Level2", "click GoButton", "show", "click Page1/Level1", "click GoButton", "show");
		Assert.Contains ("scene SelectLevel", Output (run, "show", 0));
		string o = Output (run, "show", 1);
		Assert.Contains ("scene Hunt", o);
		Assert.Equal ("Target:Deer  Count:0/1  Head Kill", Shown (o, "TaskInfoUI/TaskLabel"));

		o = Run (Save (), "click StartButton", "click BackButton", "show");
		Assert.Contains ("scene Start", Output (o, "show"));
	}

	[Fact]
	public void BannerRaisesTheBarUntilTheWeaponPanelHidesIt ()
	{
		string run = Run (Save (), "click StartButton", "show", "click SelectButton", "show");
		// While the banner shows, the bar sits at -280. Hiding the banner drops the bar by 50, to
		// -330.
		Assert.Equal ("(0.0, -280.0, 0.0)", Position (Output (run, "show", 0), "BottomBar"));
		Assert.Contains ("[ad] banner Hide", Output (run, "click SelectButton"));
		Assert.Equal ("(0.0, -330.0, 0.0)", Position (Output (run, "show"), "BottomBar"));
		Assert.Null (Shown (Output (run, "show"), "WeaponName"));
	}
}
