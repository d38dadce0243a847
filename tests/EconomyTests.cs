/*
 * Drives the game's currencies and rewards through saved data and scene changes. Fish, donyatsu
 * and hearts stop at zero and are saved, store packs are credited only when the store pays, and
 * trades convert one currency into another. The login bonus, the present box, operator presents
 * and daily missions are checked across relaunches. Launch is the shared entry point: it writes
 * values in one run, launches again on the same data folder and follows the title into whichever
 * scene "Init" picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Category = PresentData.CATEGORY;

public class EconomyTests
{
	/// <summary>
	/// Each test has its own folder, so every launch inside one test reads what its earlier
	/// launches saved.
	/// </summary>
	readonly string data = Host.NewDataPath();
	static readonly string Today = DateTime.Today.ToString();
	static readonly string Yesterday = DateTime.Today.AddDays(-1).ToString();

	static string Scene() { return SceneManager.GetActiveScene().name; }

	/// <summary>
	/// A launch after the tutorial with the saved values an earlier run left (last login day and
	/// more), from the title's start button through "Init" (with the operator's present table) to
	/// the scene after it, once its fade is over.
	/// </summary>
	string Launch(string lastLogin, Action saved = null, Func<GameObject[]> operatorPresents = null)
	{
		// The first launch only writes the save: the tutorial flag, the last login day (null
		// leaves LOGINDAY unset, as on a first login) and any extra values. The second launch then
		// starts from them.
		Scenes.Launch(data);
		SaveManager.Instance.SetInt(GameManager.TUTORIAL_KEY, 1);
		if (lastLogin != null) PlayerPrefs.SetString("LOGINDAY", lastLogin);
		if (saved != null) saved();
		PlayerPrefs.Save();
		Scenes.Launch(data);
		StartScene title = Scenes.Title(Scenes.BundleServerUrl, "music");
		// Scene setup is attached on load. "Init" gets its objects and an empty operator table
		// unless one is given, and the login bonus and menu scenes get theirs.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Init")
			{
				Scenes.Init();
				Scenes.InitEconomy(operatorPresents == null ? new GameObject[0] : operatorPresents());
			}
			if (scene.name == "LoginBonus") Scenes.LoginBonus();
			if (scene.name == "Main") Scenes.Menu();
		};
		StandIn.Frame();
		StandIn.RunUntil(() => GameObject.Find("StartButton").GetComponent<Button>().interactable);
		title.PushStartButton();
		// The wait also requires the fade to be over, so callers act on the scene once it is fully
		// shown; its result is asserted, so a run that never arrives fails here.
		Assert.True(StandIn.RunUntil(() => Scene() != "Title" && Scene() != "Init" && !FadeManager.instance.isFading));
		return Scene();
	}

	/// <summary>The login bonus's start button, once the stamp has unlocked it, on to "Main".</summary>
	static void StartFromLoginBonus()
	{
		Button start = GameObject.Find("StartButton").GetComponent<Button>();
		// The result of the wait is asserted, so a button that never unlocks fails the test here
		// instead of being pressed while locked.
		Assert.True(StandIn.RunUntil(() => start.interactable));
		start.GetComponent<MoveSceneButton>().MoveScene();
		Assert.True(StandIn.RunUntil(() => Scene() == "Main" && !FadeManager.instance.isFading));
	}

	static PanelManager Panels { get { return UnityEngine.Object.FindObjectOfType<PanelManager>(); } }

	/// <summary>The panel a menu button opens, after its first frame.</summary>
	static GameObject Open(string button, Action<OpenPanelButton> press)
	{
		press(GameObject.Find(button).GetComponent<OpenPanelButton>());
		StandIn.Frame();
		return Panels.nowOpenPanel;
	}

	/// <summary>The left-top button closes the top panel.</summary>
	static void Close()
	{
		GameObject.Find("LeftTopButton").GetComponent<MainModeChangeButton>().PushButton();
		StandIn.Frame();
	}

	static List<PresentData> Stock { get { return PresentStock.instance.GetPresentList(); } }

	/// <summary>A present another job puts into the box (a movie reward, a mission reward ...).</summary>
	static PresentData NewPresent(Category category, int count, PresentData.REASON reason = PresentData.REASON.REASON_MOVIE_PLAY)
	{
		// Every present carries the outfit key tama001, which is the outfit an equipment present
		// adds to in the box test.
		return new PresentData { category = category, presentNum = count, reason = reason, equipDictionaryKey = "tama001", presentDate = DateTime.Now };
	}

	static string Join<T>(IEnumerable<T> items) { return string.Join(" ", items); }

	static string TodaysDifficulties() { return Join(Enumerable.Range(0, 3).Select(i => DailyMissionManager.instance.GetTodayMission(i).difficulty)); }

	[Fact]
	public void J09_FishAndDonyatsuAreAddedSpentNeverBelowZeroAndSaved()
	{
		Scenes.Launch(data);
		FishManager fish = FishManager.Instance;
		PurchasableCurrencyManager donyatsu = PurchasableCurrencyManager.instance;
		// 120 − 20 leaves 100, so 100 is enough and 101 is not. Taking 300 from 100 stops at 0
		// instead of going negative, and the 40 added next is what must be saved.
		fish.AddFish(120);
		fish.AddFish(-20);
		Assert.True(fish.isFishEnough(100));
		Assert.False(fish.isFishEnough(101));
		fish.AddFish(-300);
		Assert.Equal(0, fish.fishCount);
		fish.AddFish(40);
		// 5 − 8 also stops at 0, so only a cost of 0 is affordable until 7 are added.
		donyatsu.AddCurrency(5);
		donyatsu.AddCurrency(-8);
		Assert.Equal(0, donyatsu.currencyCount);
		Assert.True(donyatsu.isDonyatubouEnough(0));
		Assert.False(donyatsu.isDonyatubouEnough(1));
		donyatsu.AddCurrency(7);
		StandIn.Frame();

		Scenes.Launch(data);
		Assert.Equal(40, FishManager.Instance.fishCount);
		Assert.Equal(7, PurchasableCurrencyManager.instance.currencyCount);
	}

	[Fact]
	public void J10_HeartsAreAddedSpentNeverBelowZeroAndSaved()
	{
		Scenes.Launch(data);
		StaminaManager hearts = StaminaManager.instance;
		Assert.Equal(0, hearts.staminaCount);
		// 3 − 1 gives 2, then 2 − 5 stops at 0; the 4 added afterwards is what the new launch must
		// find.
		hearts.AddStamina(3);
		hearts.AddStamina(-1);
		Assert.Equal(2, hearts.staminaCount);
		hearts.AddStamina(-5);
		Assert.Equal(0, hearts.staminaCount);
		hearts.AddStamina(4);
		StandIn.Frame();

		Scenes.Launch(data);
		Assert.Equal(4, StaminaManager.instance.staminaCount);
	}

	[Fact]
	public void J11_APackIsAddedOnlyWhenTheStorePaysAndAnUnknownPackIsIgnored()
	{
		Assert.Equal("Main", Launch(Today));
		var failed = new List<string>();
		PurchasableCurrencyManager.instance.AddCallbackOnPurchaseFailed(failed.Add);
		Open("ShopButton", b => b.CallMakeNoticePanel());
		PurchaseButton pack = GameObject.Find("donyatsubou_033").GetComponent<PurchaseButton>();
		// The pack button opens a confirmation panel that shows the pack's count and yen price
		// before anything is bought.
		pack.PushButton();
		CheckBuyDonyatsuPanel check = Panels.nowOpenPanel.GetComponent<CheckBuyDonyatsuPanel>();
		Assert.Equal("33", check.transform.Find("DonyatsuCount").GetComponent<Text>().text);
		Assert.Equal("￥360", check.transform.Find("RequireYen").GetComponent<Text>().text);
		// By default the store does not pay. The buy is reported to the failure callback with the
		// pack's key and nothing is added, but the store was still asked for the prefixed store
		// ID.
		check.Buy();
		Assert.Equal(new[] { "donyatsubou_033" }, failed);
		Assert.Equal(0, PurchasableCurrencyManager.instance.currencyCount);
		Assert.Equal(new[] { "tamarun.donyatsubou_033" }, UnityPurchasing.requestedStoreIds);

		// Once the store pays, the same panel credits the 33 donyatsu.
		UnityPurchasing.purchasesPayForTests = true;
		check.Buy();
		Assert.Equal(33, PurchasableCurrencyManager.instance.currencyCount);

		// With a key that no pack has, the buy adds nothing and never reaches the store (still two
		// requests). It is not reported as a failure either, and no error is logged.
		StandIn.Set(pack, "purchaseKey", "donyatsubou_999");
		pack.PushButton();
		Panels.nowOpenPanel.GetComponent<CheckBuyDonyatsuPanel>().Buy();
		Assert.Equal(33, PurchasableCurrencyManager.instance.currencyCount);
		Assert.Equal(2, UnityPurchasing.requestedStoreIds.Count);
		Assert.Single(failed);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J12_TradesPayEachKindAndAShortageOpensThePurchasePanel()
	{
		Assert.Equal("Main", Launch(Today));
		PurchasableCurrencyManager donyatsu = PurchasableCurrencyManager.instance;
		// 12 donyatsu cover both trades. Fish take 10 for 500, so the heart takes the other 2,
		// which gives 1 heart, 299 + 500 = 799 fish and 0 donyatsu.
		donyatsu.AddCurrency(12);
		FishManager.Instance.AddFish(299);
		HeartTradeButton heart = GameObject.Find("HeartButton").GetComponent<HeartTradeButton>();
		// While donyatsu are held, the heart button opens its trade panel; once they run out, the
		// same call opens the purchase panel.
		heart.CheckDonyatubouTrade();
		Assert.True(heart.tradePanel.activeSelf);
		TradeItemPanel trades = Open("TradeButton", b => b.CallMakeTradePanel()).GetComponent<TradeItemPanel>();
		Assert.Equal("× 500", trades.transform.Find("ScrollView/Content/fish/Text/TradeCountText").GetComponent<Text>().text);
		Assert.Equal("× 10", trades.transform.Find("ScrollView/Content/fish/Text/RequireDonyaText").GetComponent<Text>().text);
		foreach (string trade in new[] { "heart", "fish" })
		{
			trades.CheckDonyatsuTrade(trade);
			StandIn.Frame();
			Panels.nowOpenPanel.GetComponent<CheckTradePanel>().ExecuteTrade();
			Close();
		}
		Assert.Equal(1, StaminaManager.instance.staminaCount);
		Assert.Equal(799, FishManager.Instance.fishCount);
		Assert.Equal(0, donyatsu.currencyCount);
		heart.CheckDonyatubouTrade();
		Assert.True(heart.purchasePanel.activeSelf);
		// A trade with no donyatsu opens the currency shop instead of the trade confirmation.
		trades.CheckDonyatsuTrade("heart");
		BuyCurrencyPanel shop = Panels.nowOpenPanel.GetComponent<BuyCurrencyPanel>();
		Assert.Equal("BuyCurrencyPanel(Clone)", shop.name);
		StandIn.Frame();
		Assert.True(shop.transform.Find("FishTrade/Button").GetComponent<Button>().interactable);
		// In the other direction, 300 fish buy 1 donyatsu: 799 − 300 = 499.
		shop.CheckFishTrade("donyatsu");
		Assert.Equal("× 300", Panels.nowOpenPanel.transform.Find("RequireCount").GetComponent<Text>().text);
		StandIn.Frame();
		Panels.nowOpenPanel.GetComponent<CheckTradePanel>().ExecuteTrade();
		Close();
		Assert.Equal(1, donyatsu.currencyCount);
		Assert.Equal(499, FishManager.Instance.fishCount);
		Assert.Equal(1, StaminaManager.instance.staminaCount);
		// 499 − 300 leaves 199, below the 300 needed, so the request opens the empty-fish panel.
		FishManager.Instance.AddFish(-300);
		shop.CheckFishTrade("donyatsu");
		Assert.Equal("FishEmptyPanel(Clone)", Panels.nowOpenPanel.name);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J13_TheLoginBonusStocksTheDaysPresentKeepsTheStreakAndStartsTheDay()
	{
		// With no LOGINDAY this is a first login. Day one stocks 100 fish dated today and the
		// streak becomes 1. The saved movie count of 2 goes back to 0, and missions are drawn
		// easy, normal, difficult.
		Assert.Equal("LoginBonus", Launch(null, () => SaveManager.Instance.SetInt("CountPlayMovie", 2)));
		Assert.Equal("今日は「おさかな×100」をゲット!", GameObject.Find("GetText").GetComponent<Text>().text);
		Assert.Equal(Category.PRESENT_FISH, Stock[0].category);
		Assert.Equal(DateTime.Today, Stock[0].presentDate.Date);
		Assert.Equal(1, PlayerDataManager.Instance.countContinueLogin);
		Assert.Equal(Today, PlayerPrefs.GetString("LOGINDAY", ""));
		Assert.Equal(0, AdvertisementMovieManager.instance.countPlayMovie);
		Assert.Equal("DIFFICULTY_EASY DIFFICULTY_NORMAL DIFFICULTY_DIFFICULT", TodaysDifficulties());
		StartFromLoginBonus();

		// A login yesterday raises the streak to 2, and the new barrier present sits on top
		// because the list runs newest first.
		Assert.Equal("LoginBonus", Launch(Yesterday));
		Assert.Equal("PRESENT_ITEM_BARRIER PRESENT_FISH", Join(Stock.Select(p => p.category)));
		Assert.Equal(2, PlayerDataManager.Instance.countContinueLogin);

		// A saved streak of 6 plus a login yesterday gives the equipment present and sets the
		// count back to 0.
		Assert.Equal("LoginBonus", Launch(Yesterday, () => SaveManager.Instance.SetInt(PlayerDataManager.COUNT_CONTINUE_LOGIN, 6)));
		Assert.Equal(Category.PRESENT_EQUIPMENT, Stock[0].category);
		Assert.Equal(0, PlayerDataManager.Instance.countContinueLogin);

		// A gap of two days restarts the streak at 1, so day one's 100 fish is stocked again above
		// the older presents.
		Assert.Equal("LoginBonus", Launch(DateTime.Today.AddDays(-2).ToString(), () => SaveManager.Instance.SetInt(PlayerDataManager.COUNT_CONTINUE_LOGIN, 3)));
		Assert.Equal(700, Stock[1].presentNum);
		Assert.Equal(100, Stock[0].presentNum);
		Assert.Equal(1, PlayerDataManager.Instance.countContinueLogin);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J14_TheBoxListsTheNewest99AndPaysOutOneOrAllByCategory()
	{
		Assert.Equal("Main", Launch(Today));
		// 100 fish presents of 1 to 100, then one present of 2 for each category from donyatsu up
		// to, but not including, PRESENT_NO_CATEGORY.
		for (int i = 1; i <= 100; i++) PresentStock.instance.AddPresent(NewPresent(Category.PRESENT_FISH, i));
		for (Category c = Category.PRESENT_DONYATSU; c < Category.PRESENT_NO_CATEGORY; c++) PresentStock.instance.AddPresent(NewPresent(c, 2));
		StandIn.Frame();
		Assert.Equal("Main", Launch(Today));
		Transform rows = Open("PresentButton", b => b.CallMakePanel()).transform.Find("ScrollView/Content/PresentButtonMaker");
		// The list stops at 99 rows, newest first. The last row is fish 13, so the rows hold fish
		// 100 down to 13 (88 rows) plus 99 − 88 = 11 category presents, and fish 1 to 12 are not
		// listed.
		Assert.Equal(99, rows.childCount);
		Assert.Equal("おさかな×13", rows.GetChild(98).Find("Main").GetComponent<Text>().text);
		Assert.True(GameObject.Find("PresentButton").GetComponent<Animator>().GetBool("IsStock"));

		// Row 0 is the last present added, the equipment one; taking it alone adds 2 to tama001
		// and removes its row.
		GetPresentButton get = rows.GetChild(0).Find("GetButton").GetComponent<GetPresentButton>();
		get.PushButton();
		get.SetPresentObject();
		Assert.Equal("x 2", Panels.nowOpenPanel.transform.Find("Amount").GetComponent<Text>().text);
		Assert.Same(rows.GetChild(0).GetComponent<PresentObject>(), Panels.nowOpenPanel.GetComponent<OneGetExplainPanel>().presentObject);
		Panels.nowOpenPanel.GetComponent<OneGetExplainPanel>().GivePresent();
		Assert.Equal(2, EquipmentDataManager.Instance.GetEquipmentData("tama001").Count);
		Assert.Equal(98, rows.childCount);
		Close();

		// Taking all pays each category 2. Fish come to 2 + (13 + 100) * 88 / 2 = 4972 from the
		// category present and the listed 13 to 100, with nothing from fish 1 to 12. The stock
		// still ends empty and the stock animation turns off.
		GameObject.Find("AllGetButton").GetComponent<AllGetPresentButton>().PushButton();
		StandIn.Frame();
		Assert.Equal(2, PurchasableCurrencyManager.instance.currencyCount);
		Assert.Equal(2 + (13 + 100) * 88 / 2, FishManager.Instance.fishCount);
		Assert.Equal(2, StaminaManager.instance.staminaCount);
		for (ItemData.ITEM_KIND kind = 0; kind < ItemData.ITEM_KIND.ITEM_ALL; kind++)
			Assert.Equal(2, ItemDataManager.Instance.GetItemData(kind).Count);
		Assert.Empty(Stock);
		Assert.Equal(0, rows.childCount);
		Assert.False(GameObject.Find("PresentButton").GetComponent<Animator>().GetBool("IsStock"));
		Assert.Empty(StandIn.errors);
	}

	/// <summary>The operator's presents by platform (Android here), user ID and date, each given once.</summary>
	[Fact]
	public void J14_OperatorPresentsAreFilteredStockedWithTheirDateAndGivenOnce()
	{
		DateTime today = DateTime.Today;
		// Each entry's own fields are appended after the name and the PLATFORM_ALL default, so an
		// entry's _platform comes after the default one.
		GameObject Operator(string name, Category category, int count, params object[] fields)
		{
			GameObject present = new GameObject(name);
			Scenes.Present(present, category, count, new object[] { "_presentName", name, "_platform", PresentData.TARGETPLATFORM.PLATFORM_ALL }.Concat(fields).ToArray());
			return present;
		}
		// A Func, so each Launch builds new objects for the table. The Android entry, the one
		// listing this user's ID and the one whose limit is today are stocked; the iPhone entry,
		// the other user's and the expired one are not.
		Func<GameObject[]> table = () => new[]
		{
			Operator("android", Category.PRESENT_FISH, 1, "_platform", PresentData.TARGETPLATFORM.PLATFORM_ANDROID),
			Operator("iphone", Category.PRESENT_DONYATSU, 2, "_platform", PresentData.TARGETPLATFORM.PLATFORM_IPHONE),
			Operator("otherUser", Category.PRESENT_DONYATSU, 3, "_presentUserIDList", new uint[] { 1 }),
			Operator("thisUser", Category.PRESENT_HEART, 4, "_presentUserIDList", new uint[] { 1, GameManager.instance.userID }),
			Operator("expired", Category.PRESENT_DONYATSU, 5, "_condition", PresentData.PRESENTCONDITION.FIRST_APPLICATION_START_UP_TIME, "_limitYear", 2015, "_limitMonth", 8, "_limitDay", 31),
			Operator("untilToday", Category.PRESENT_ITEM_GLIDE, 6, "_condition", PresentData.PRESENTCONDITION.LATEST_APPLICATION_START_UP_TIME, "_limitYear", today.Year, "_limitMonth", today.Month, "_limitDay", today.Day),
		};
		Assert.Equal("Main", Launch(Today, null, table));
		// Newest first, the three kept presents appear in reverse table order, 6, 4, 1.
		Assert.Equal(new[] { 6, 4, 1 }, Stock.Select(p => p.presentNum));
		Assert.Equal("PRESENT_ITEM_GLIDE PRESENT_HEART PRESENT_FISH", Join(Stock.Select(p => p.category)));
		Assert.All(Stock, p => Assert.Equal(today, p.presentDate.Date));

		// The same table on a second launch adds nothing, so each operator present is given only
		// once.
		Assert.Equal("Main", Launch(Today, null, table));
		Assert.Equal(new[] { 6, 4, 1 }, Stock.Select(p => p.presentNum));
		Assert.Empty(StandIn.errors);
	}

	/// <summary>A present with a free reason and no text for it (the operator's default) stays in the box after a restart, with the older ones.</summary>
	[Fact]
	public void PresentStock_AFreeReasonWithoutTextIsKeptWithTheOlderPresents()
	{
		Assert.Equal("Main", Launch(Today));
		PresentStock.instance.AddPresent(NewPresent(Category.PRESENT_FISH, 5, PresentData.REASON.REASON_LOGIN_BONUS));
		PresentStock.instance.AddPresent(NewPresent(Category.PRESENT_HEART, 3, PresentData.REASON.REASON_ELSE));
		StandIn.Frame();

		Assert.Equal("Main", Launch(Today));
		// Both survive the restart newest first, with the REASON_ELSE present of 3 above the login
		// bonus present of 5.
		Assert.Equal("REASON_ELSE REASON_LOGIN_BONUS", Join(Stock.Select(p => p.reason)));
		Assert.Equal(new[] { 3, 5 }, Stock.Select(p => p.presentNum));
	}

	[Fact]
	public void J15_ARunsResultMovesTheMissionAndAClearMakesItsRewardPresent()
	{
		Assert.Equal("LoginBonus", Launch(null));
		StartFromLoginBonus();
		DailyMissionManager missions = DailyMissionManager.instance;
		Assert.Equal(DailyMission.DIFFICULTY.DIFFICULTY_EASY, missions.GetNowMission().difficulty);
		// A result of 6, 6, 6 leaves the mission at 0, and one of 4, 4, 4 moves it to 1 and sets
		// getFish back to 0.
		missions.ReflectPlayResult(6, 6, 6);
		Assert.Equal(0, missions.nowMissionNum);
		missions.ReflectPlayResult(4, 4, 4);
		Assert.Equal(1, missions.nowMissionNum);
		Assert.Equal(0, missions.getFish);
		// The daily bonus panel turns the cleared mission into a present: fish for the first
		// mission's rewardNum, with the daily bonus reason.
		Panels.MakeNoticePanel(Scenes.DailyBonusPanel());
		Assert.Equal(Category.PRESENT_FISH, Stock[0].category);
		Assert.Equal(missions.GetTodayMission(0).rewardNum, Stock[0].presentNum);
		Assert.Equal(PresentData.REASON.REASON_DAILY_BONUS, Stock[0].reason);
		StandIn.Frame();

		// A launch on the same day keeps mission index 1, so the normal mission shows and nothing
		// is drawn again.
		Assert.Equal("Main", Launch(Today));
		Assert.Equal(1, DailyMissionManager.instance.nowMissionNum);
		Assert.Equal(DailyMission.DIFFICULTY.DIFFICULTY_NORMAL, DailyMissionManager.instance.GetNowMission().difficulty);
		Assert.Empty(StandIn.errors);
	}

	/// <summary>The day turns while the game runs: going back to "Main" shows the login bonus and draws the missions again.</summary>
	[Fact]
	public void DailyMissions_ANewDayLaterInTheSameRunDrawsThemAgain()
	{
		Assert.Equal("LoginBonus", Launch(null));
		StartFromLoginBonus();
		// Saving yesterday as the login day while the game runs makes the next move to "Main" stop
		// at the login bonus.
		PlayerPrefs.SetString("LOGINDAY", Yesterday);
		Scenes.Add<MoveSceneButton>(new GameObject("BackButton"), "moveSceenName", "Main", "fadeTime", 0.6f).MoveScene();
		// The wait runs in a task limited to 30 seconds, so a run that never reaches the login
		// bonus fails instead of hanging.
		Task<bool> loginBonus = Task.Run(() => StandIn.RunUntil(() => Scene() == "LoginBonus" && !FadeManager.instance.isFading));
		Assert.True(loginBonus.Wait(TimeSpan.FromSeconds(30)) && loginBonus.Result);
		// The streak goes from 1 to 2 and the missions are drawn again in their order.
		Assert.Equal(2, PlayerDataManager.Instance.countContinueLogin);
		Assert.Equal("DIFFICULTY_EASY DIFFICULTY_NORMAL DIFFICULTY_DIFFICULT", TodaysDifficulties());
	}
}
