using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The economy's scene content: what "Init" holds beside the data managers (present stock, trader
/// with its trades, movie-ad counter, the operator's present table), the "LoginBonus" scene, and the
/// main menu's panel stack with the shop, trade and present-box panels.
/// </summary>
public static partial class Scenes
{
	/// <summary>The trader's entries: name, cost category and count, given category and count.</summary>
	public static readonly object[][] Trades =
	{
		new object[] { "heart", TradeData.RequireCategory.Require_Donyatsubou, 2, TradeData.ItemCategory.Item_Heart, 1 },
		new object[] { "fish", TradeData.RequireCategory.Require_Donyatsubou, 10, TradeData.ItemCategory.Item_Fish, 500 },
		new object[] { "donyatsu", TradeData.RequireCategory.Require_Fish, 300, TradeData.ItemCategory.Item_Donyatsubou, 1 },
		new object[] { "miko", TradeData.RequireCategory.Require_Donyatsubou, 5, TradeData.ItemCategory.Item_Neko, 1 },
	};

	/// <summary>"Init"'s lasting economy objects; operatorPresents become the present table's entries.</summary>
	public static void InitEconomy(params GameObject[] operatorPresents)
	{
		new GameObject("PresentStock", typeof(PresentStock));
		new GameObject("AdvertisementMovieManager", typeof(AdvertisementMovieManager));
		GameObject trader = new GameObject("ItemTrader");
		foreach (object[] t in Trades)
			Add<TradeData>(Child(trader, (string)t[0]), "_itemName", t[0], "require", t[1], "_requireNum", t[2], "item", t[3], "_giveItemNum", t[4]);
		trader.AddComponent<ItemTrader>();
		GameObject table = new GameObject("PresentDataTable");
		foreach (GameObject present in operatorPresents) present.transform.SetParent(table.transform, false);
		Add<PresentDataTable>(table);
		new GameObject("ItemPresenter", typeof(ItemPresenter));
	}

	/// <summary>A present as the inspector holds it (an empty user-ID list means everyone); more fields by name.</summary>
	public static PresentData Present(GameObject go, PresentData.CATEGORY category, int count, params object[] fields)
	{
		PresentData present = AddTo<PresentData>(go, "_category", category, "_presentNum", count, "_presentUserIDList", new uint[0], "_equipDictionaryKey", "tama001");
		for (int i = 0; i < fields.Length; i += 2) StandIn.Set(present, (string)fields[i], fields[i + 1]);
		return present;
	}

	public static readonly PresentData.CATEGORY[] LoginBonusDays =
	{
		PresentData.CATEGORY.PRESENT_FISH, PresentData.CATEGORY.PRESENT_ITEM_BARRIER, PresentData.CATEGORY.PRESENT_HEART,
		PresentData.CATEGORY.PRESENT_FISH, PresentData.CATEGORY.PRESENT_ITEM_GLIDE, PresentData.CATEGORY.PRESENT_DONYATSU,
		PresentData.CATEGORY.PRESENT_EQUIPMENT,
	};

	/// <summary>"LoginBonus": the week's presents, the stamp sheet (a slot a day) and the start button to "Main".</summary>
	public static LoginBonusMain LoginBonus()
	{
		new GameObject("EventSystem", typeof(EventSystem));
		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		GameObject sheet = Child(canvas, "StampSheet");
		for (int i = 0; i < LoginBonusDays.Length; i++)
		{
			GameObject slot = Child(sheet, "Day" + (i + 1));
			GameObject item = Child(slot, "ItemImage");
			item.AddComponent<Image>();
			GameObject amount = Child(item, "Amount");
			Add<PresentAmountRender>(amount, "NumImage", Child(amount, "Digits"), "numberSprite", Arts("number", 11));
			Child(slot, "StampImage").AddComponent<Image>();
		}
		GameObject stampButton = StandIn.Prefab("StampButton");
		AddTo<StampButton>(stampButton, "stampEffectObj", StandIn.Prefab("StampEffect", typeof(Stamp)));
		Add<LoginStampChecker>(sheet, "SpriteGet", Arts("present", 11), "StampButtonObj", stampButton, "textGet", Child(canvas, "GetText").AddComponent<Text>());
		GameObject start = Child(canvas, "StartButton");
		start.AddComponent<Button>().interactable = false;
		Add<MoveSceneButton>(start, "moveSceenName", "Main", "fadeTime", 0.6f);
		GameObject main = new GameObject("LoginBonusMain");
		for (int i = 0; i < LoginBonusDays.Length; i++)
			Present(Child(main, "Day" + (i + 1)), LoginBonusDays[i], 100 * (i + 1), "_reason", PresentData.REASON.REASON_LOGIN_BONUS);
		return Add<LoginBonusMain>(main, "StartButton", start, "StampButton", stampButton);
	}

	/// <summary>
	/// The main menu as far as the shop, trades and presents use it: the panel stack with its
	/// top buttons, and the buttons that open the trade panel, the shop, the heart trade and the
	/// present box.
	/// </summary>
	public static PanelManager Menu()
	{
		new GameObject("EventSystem", typeof(EventSystem));
		new GameObject("AdfurikunManager", typeof(AdfurikunManager));
		new GameObject("MainSceneManager", typeof(MainSceneManager));
		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		GameObject left = Child(canvas, "LeftTopButton");
		left.AddComponent<Image>();
		GameObject right = Child(canvas, "RightTopButton");
		right.AddComponent<Button>();
		GameObject check = CheckTrade();
		GameObject shop = Shop(check);
		PanelManager panels = Add<PanelManager>(new GameObject("PanelManager"), "state", PanelManager.SCENE_STATE.MAIN,
			"parentObject", Child(canvas, "Panels"), "noticePanelParent", new GameObject("NoticePanelCanvas", typeof(Canvas)),
			"leftTopButton", left, "rightTopButton", right, "leftTopButtonChangeSprite", new Sprite(),
			"checkBuyDonyatsuPrefab", CheckBuyPanel(), "OneGetExplainPrefab", OneGetPanel(), "fishEmptyPanelPrefab", Panel("FishEmptyPanel"));
		Add<MainModeChangeButton>(left, "kind", MainModeChangeButton.MAIN_BUTTON_KIND.LEFT_TOP, "buttonSprite", Arts("mode", 4));
		Add<OpenPanelButton>(Child(canvas, "TradeButton"), "nextMakePanelPrefab", TradePanel(check, shop));
		Add<OpenPanelButton>(Child(canvas, "ShopButton"), "nextMakePanelPrefab", shop);
		GameObject heartTrade = Child(canvas, "HeartTradePanel");
		GameObject heartPurchase = Child(canvas, "HeartPurchasePanel");
		heartTrade.SetActive(false);
		heartPurchase.SetActive(false);
		Add<HeartTradeButton>(Child(canvas, "HeartButton"), "RequiredDonyatubouNum", 2, "tradePanel", heartTrade, "purchasePanel", heartPurchase);
		GameObject box = Child(canvas, "PresentButton");
		box.AddComponent<Animator>();
		box.AddComponent<PresentButton>();
		Add<OpenPanelButton>(box, "nextMakePanelPrefab", PresentBox());
		return panels;
	}

	/// <summary>The panel a cleared daily mission opens (its reward goes into the present box).</summary>
	public static GameObject DailyBonusPanel()
	{
		GameObject panel = Panel("GetDailyBonusPanel");
		AddTo<GetDailyBonusPanel>(panel, "iconImage", PrefabChild(panel, "Icon", typeof(Image)).GetComponent<Image>(),
			"itemImage", PrefabChild(panel, "Item", typeof(Image)).GetComponent<Image>(), "itemCountText", PrefabChild(panel, "Count", typeof(Text)).GetComponent<Text>(),
			"explainText", PrefabChild(panel, "Explain", typeof(Text)).GetComponent<Text>(), "iconSprite", Arts("mission", 3), "itemSprite", Arts("reward", 1));
		return panel;
	}

	/// <summary>A panel prefab: every panel the PanelManager stacks carries a MenuPanel.</summary>
	static GameObject Panel(string name, params Type[] components)
	{
		GameObject panel = StandIn.Prefab(name, typeof(MenuPanel));
		foreach (Type t in components) panel.AddComponent(t);
		return panel;
	}

	static GameObject PrefabChild(GameObject parent, string name, params Type[] components)
	{
		GameObject child = StandIn.Prefab(name, components);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>The donyatsu shop: a purchase button a pack, the fish-for-donyatsu trade and the movie-ad count.</summary>
	static GameObject Shop(GameObject check)
	{
		GameObject shop = Panel("BuyCurrencyPanel");
		foreach (PurchasableCurrencyPack pack in new CurrencyAssets().purchasableCurrencyPack)
			AddTo<PurchaseButton>(PrefabChild(shop, pack.name, typeof(Button)), "purchaseKey", pack.name, "donyatsuCount", pack.currencyCount, "requireYen", (int)pack.price);
		GameObject fishTrade = PrefabChild(shop, "FishTrade");
		PrefabChild(fishTrade, "Button", typeof(Button));
		AddTo<BuyCurrencyPanel>(shop, "productName", new[] { "donyatsu" }, "productObject", new[] { fishTrade },
			"movieCountText", PrefabChild(shop, "MovieCount", typeof(Text)).GetComponent<Text>(), "ShowMovieButton", PrefabChild(shop, "MovieButton", typeof(Button)).GetComponent<Button>(),
			"GetDonyatsuPanelPrefab", Panel("GetDonyatsuPanel"), "checkTradePanel", check, "purchasePanel", Panel("FishEmptyPanel"));
		return shop;
	}

	/// <summary>The trade confirmation: the count given, then the cost.</summary>
	static GameObject CheckTrade()
	{
		GameObject check = Panel("CheckTradePanel", typeof(CheckTradePanel));
		PrefabChild(check, "GiveCount", typeof(Text));
		PrefabChild(check, "RequireCount", typeof(Text));
		return check;
	}

	/// <summary>The donyatsu trade list: a row per trade with its given and required counts.</summary>
	static GameObject TradePanel(GameObject check, GameObject shop)
	{
		GameObject panel = Panel("TradePanel");
		GameObject content = PrefabChild(PrefabChild(panel, "ScrollView", typeof(RectMask2D)), "Content");
		string[] names = { "heart", "fish", "miko" };
		foreach (string name in names)
		{
			GameObject texts = PrefabChild(PrefabChild(content, name), "Text");
			PrefabChild(texts, "TradeCountText", typeof(Text));
			PrefabChild(texts, "RequireDonyaText", typeof(Text));
		}
		AddTo<TradeItemPanel>(panel, "productName", names, "content", content.transform, "checkTradePanel", check, "purchasePanel", shop);
		return panel;
	}

	static GameObject CheckBuyPanel()
	{
		GameObject panel = Panel("CheckBuyDonyatsuPanel");
		AddTo<CheckBuyDonyatsuPanel>(panel, "DonyatsuCountText", PrefabChild(panel, "DonyatsuCount", typeof(Text)).GetComponent<Text>(),
			"RequireYenText", PrefabChild(panel, "RequireYen", typeof(Text)).GetComponent<Text>());
		return panel;
	}

	static GameObject OneGetPanel()
	{
		GameObject panel = Panel("OneGetExplainPanel");
		AddTo<OneGetExplainPanel>(panel, "AmountText", PrefabChild(panel, "Amount", typeof(Text)).GetComponent<Text>(),
			"itemImage", PrefabChild(panel, "Item", typeof(Image)).GetComponent<Image>());
		return panel;
	}

	/// <summary>The present box: a scrolled list the maker fills with a row a present, and the receive-all button.</summary>
	static GameObject PresentBox()
	{
		GameObject row = StandIn.Prefab("PresentObject");
		row.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
		PrefabChild(row, "GetButton", typeof(Button), typeof(GetPresentButton));
		AddTo<PresentObject>(row, "baseImage", PrefabChild(row, "Base", typeof(Image)).GetComponent<Image>(), "itemImage", PrefabChild(row, "Item", typeof(Image)).GetComponent<Image>(),
			"textMain", PrefabChild(row, "Main", typeof(Text)).GetComponent<Text>(), "textExplain", PrefabChild(row, "Explain", typeof(Text)).GetComponent<Text>(),
			"textDate", PrefabChild(row, "Date", typeof(Text)).GetComponent<Text>());
		GameObject box = Panel("PresentBoxPanel");
		GameObject maker = PrefabChild(PrefabChild(PrefabChild(box, "ScrollView", typeof(RectMask2D)), "Content"), "PresentButtonMaker");
		AddTo<PresentObjectMaker>(maker, "allGetButton", PrefabChild(box, "AllGetButton", typeof(Button), typeof(AllGetPresentButton)).GetComponent<Button>(),
			"spritePresent", Arts("present", 11), "baseObject", row);
		return box;
	}
}
