/*
 * Builds the "Main", "Gallery" and "CapsuleToy" scene hierarchies in code and sets each
 * component's inspector fields by name through AddTo and Add. BuildMainScenesOnLoad hooks scene
 * loading so the matching builder runs when one of those scenes loads. Main clears and refills the
 * OnClick table that Click reads, so Click only knows the mode buttons of the most recent Main
 * build. Canvases and managers are built inactive and switched on last, so their components' Awake
 * runs only after every field and child is in place. SlidesEnd sends by hand the messages the
 * screens' slide clips would send at their end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The "Main" scene (menu, set-up, outfit screens, panels, ads) and the scenes it opens, "Gallery"
/// and "CapsuleToy", as the editor holds them; the slide clips' animation events, sent as the
/// engine would at each clip's end.
/// </summary>
public static partial class Scenes
{
	/// <summary>Digit sprites "0".."9" and the plus sign, as the number renderers hold them.</summary>
	static readonly Sprite[] Digits = Enumerable.Range(0, 11).Select(i => Art(i.ToString())).ToArray();

	/// <summary>
	/// Each call makes a new Sprite whose only set property is its name, so two calls with the same
	/// name give two distinct objects.
	/// </summary>
	public static Sprite Art(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Names are the prefix plus an index from 0: Arts("mission", 3) gives "mission0", "mission1",
	/// "mission2".
	/// </summary>
	static Sprite[] Arts(string name, int count) { return Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray(); }

	/// <summary>"Main", "Gallery" and "CapsuleToy" are built as they load.</summary>
	public static void BuildMainScenesOnLoad()
	{
		// The handler is added on every call; it is never removed here.
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			// The three checks are independent exact name matches; any other scene name runs none
			// of the builders.
			if (scene.name == "Main") Main();
			if (scene.name == "Gallery") Gallery();
			if (scene.name == "CapsuleToy") CapsuleToy();
		};
	}

	/// <summary>The OnClick lists of the mode buttons, as the scene wires them.</summary>
	static readonly Dictionary<Button, Action> OnClick = new Dictionary<Button, Action>();

	/// <summary>A press of a button: its OnClick list runs, as the EventSystem would run it.</summary>
	public static void Click(Button button) { OnClick[button](); }

	/// <summary>
	/// Returns the MainSceneManager, which is made near the end because its fields point at every
	/// screen and mode button built before it.
	/// </summary>
	public static MainSceneManager Main()
	{
		// Entries from an earlier build of Main would otherwise stay in the table beside the new
		// buttons.
		OnClick.Clear();
		new GameObject("EventSystem", typeof(EventSystem));
		// The "MainCamera" tag is what Camera.main looks up.
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject ads = new GameObject("AdfurikunManager");
		// The ad manager stays inactive until its child utility and its app ID, offset and size
		// fields exist, so its Awake, deferred by Unity for inactive objects, sees them all.
		ads.SetActive(false);
		Child(ads, "AdfurikunUtility").AddComponent<AdfurikunUtility>();
		AddTo<AdfurikunManager>(ads, "_androidAppID", "adfurikun-app", "_adOffsetPos", new Vector2(0, -300), "_adSize", new Vector2(640, 100));
		ads.SetActive(true);
		new GameObject("AdvertisementMovieManager", typeof(AdvertisementMovieManager));
		new GameObject("PresentStock", typeof(PresentStock));
		// 前回の1位のスコア: the ranking server's text, here a file beside the saved data
		string prevTop = Path.Combine(Application.persistentDataPath, "PrevTop.txt");
		// Written only when absent, so a file edited between runs is kept; the content is a score
		// followed by CRLF.
		if (!File.Exists(prevTop)) File.WriteAllText(prevTop, "1500\r\n");
		// The field expects a URL, so the local path is turned into a file URI with
		// Uri.AbsoluteUri.
		Add<SNSRankng>(new GameObject("SNSRankng"), "textPrevTopUrl", new Uri(prevTop).AbsoluteUri);

		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		// The whole UI stays inactive until every screen, panel and manager reference is set; it
		// is switched on at the end of Main.
		canvas.SetActive(false);
		// These two become PanelManager's parentObject and noticePanelParent further down.
		GameObject panels = Child(canvas, "PanelParent"), notices = Child(canvas, "NoticePanelParent");

		GameObject menu = ScreenUI(canvas, "MainMenuUI");
		GameObject friend = Child(menu, "FriendNeko");
		UI<Image>(friend, "NekoImage");
		// The movie opener's Button is also handed to MainMenu as its ActionButton.
		Button movie = Opener(menu, "MovieButton", MoviePanel()).GetComponent<Button>();
		AddTo<MainMenu>(canvas, "checkQuit", Panel("CheckQuit", typeof(CheckQuit)), "twitterURL", "https://twitter.example/tamarun",
			"CheckActivePanelList", new GameObject[0], "RankingTopScore", Number(Child(menu, "RankingTop")), "ActionButton", movie,
			"noticePanel", Panel("NoticePanel"), "FriendNekoObject", friend);
		AddTo<MainMenuManager>(canvas, "getDailyBonusPanelPrefab", DailyBonusPanel());
		GameObject mission = Child(menu, "DailyMission");
		GameObject icon = Child(mission, "Mission");
		Image clear = UI<Image>(mission, "AllClear");
		// The all-clear image starts hidden; DailyMissionImage gets it as allClaerImage.
		clear.gameObject.SetActive(false);
		AddTo<DailyMissionImage>(mission, "iconImage", UI<Image>(icon, "Icon"), "requireImage", UI<Image>(icon, "Require"), "allClaerImage", clear,
			"gaugeImage", UI<Image>(icon, "Gauge"), "progressText", UI<Text>(mission, "Progress"), "iconSprite", Arts("mission", 3), "missionAllClearSprite", Art("AllClear"));
		// Opener adds the extra Animator to the button before its OpenPanelButton, then
		// BestScoreButton goes on the same object.
		AddTo<BestScoreButton>(Opener(menu, "BestScoreButton", PlayDataPanel(), typeof(Animator)));
		AddTo<PlaySoundButton>(Opener(menu, "SettingButton", EtcPanel()), "seKind", Enum<PlaySoundButton>("SE_KIND", "DECIDE"));
		Add<MoveSceneButton>(UI<Button>(menu, "ToGallery").gameObject, "moveSceenName", "Gallery", "fadeTime", 0.3f);
		Opener(menu, "NoticeButton", Panel("InfoPanel"));
		// One confirmation panel is shared by the shop and the trade panel, so both confirm trades
		// through the same prefab.
		GameObject check = CheckTrade();
		Opener(menu, "TradeButton", TradePanel(check, Shop(check)));

		GameObject setUp = ScreenUI(canvas, "SetUpUI");
		GameObject itemPanel = ScreenUI(canvas, "SetUpItemPanel");
		// One value per integer from 0 below ITEM_MAX, cast to ITEM_KIND, in numeric order.
		ItemData.ITEM_KIND[] kinds = Enumerable.Range(0, (int)ItemData.ITEM_KIND.ITEM_MAX).Select(i => (ItemData.ITEM_KIND)i).ToArray();
		// Made before the button maker because ItemButtonMaker takes it as itemTextMaker; both get
		// the same kinds array.
		ItemTextMaker texts = AddTo<ItemTextMaker>(Child(itemPanel, "ItemTexts"), "needFishPrefab", LabelPrefab("NeedFish"), "hasItemPrefab", LabelPrefab("HasItem"), "ItemKind", kinds);
		AddTo<ItemButtonMaker>(Child(itemPanel, "ItemButtons"), "baseObject", StandIn.Prefab("ItemButton", typeof(Image), typeof(Button), typeof(ItemButton)),
			"yetSprite", Art("Yet"), "buttonList", kinds, "itemTextMaker", texts, "betweenX", 100f);
		Add<RunReadyManager>(new GameObject("RunReadyManager"), "explanationImage", UI<Image>(itemPanel, "Explanation"), "defaultItemExplanation", Art("ItemExplanation"));

		GameObject equipment = ScreenUI(canvas, "EquipmentUI");
		// The cat button maker gets one more normal sprite than there are cat keys (six against
		// five) but one choice sprite per key.
		AddTo<NekoButtonMaker>(Child(Child(equipment, "ContentNeko"), "NekoButtons"), "baseObject", StandIn.Prefab("NekoButton", typeof(Image), typeof(Button), typeof(NekoButton)),
			"lockSprite", Art("Lock"), "nekoSprite", Arts("Neko", NekoKeys.Length + 1), "nekoChoiceSprite", Arts("NekoChoice", NekoKeys.Length), "betweenX", 100f);
		AddTo<ListIconMaker>(Child(equipment, "ListIconNeko"), "type", ListIconMaker.TYPE.TYPE_NEKO, "_drawNumGroup", 3);

		GameObject nekoPanel = ScreenUI(canvas, "EquipmentNekoPanel");
		AddTo<NekoProfilePanel>(nekoPanel, "nameText", UI<Text>(nekoPanel, "NekoName"), "nekoProfileImage", UI<Image>(nekoPanel, "NekoProfile"));
		AddTo<NowEquipmentNekoSpriteChanger>(UI<Image>(nekoPanel, "NowEquipment").gameObject);
		AddTo<NekoEquipmentDataPanel>(nekoPanel, "equipNameText", UI<Text>(nekoPanel, "EquipName"), "nowLevelText", UI<Text>(nekoPanel, "NowLevel"),
			"maxLevelText", UI<Text>(nekoPanel, "MaxLevel"), "skillText", UI<Text>(nekoPanel, "Skill"));

		GameObject addPanel = ScreenUI(canvas, "EquipmentAddPanel");
		GameObject equipButtons = Child(Child(addPanel, "ContentEquip"), "EquipButtons");
		// EquipmentPanel holds the equipButtons object, which receives its EquipButtonMaker a
		// couple of lines later.
		AddTo<EquipmentPanel>(addPanel, "equipButtonMaker", equipButtons);
		AddTo<ListIconMaker>(Child(addPanel, "ListIconEquip"), "type", ListIconMaker.TYPE.TYPE_EQUIP, "_drawNumGroup", 4);
		AddTo<EquipButtonMaker>(equipButtons, "baseObject", StandIn.Prefab("EquipButton", typeof(Image), typeof(Button), typeof(EquipButton)),
			"lockSprite", Art("Lock"), "UnknownObject", StandIn.Prefab("Unknown", typeof(Image)), "comingSoonSprite", Art("ComingSoon"), "betweenX", 100f);
		GameObject detail = Child(addPanel, "DetailPanel");
		AddTo<DetailPanel>(detail, "EquipNameText", UI<Text>(detail, "Name"), "EquipImage", UI<Image>(detail, "Image"), "EquipParamText", UI<Text>(detail, "Param"));

		// Mode buttons are made before MainSceneManager and PanelManager, which both take them as
		// fields.
		GameObject leftTop = ModeButton(canvas, "LeftTopButton", MainModeChangeButton.MAIN_BUTTON_KIND.LEFT_TOP);
		GameObject big = ModeButton(canvas, "RightBottomBigButton", MainModeChangeButton.MAIN_BUTTON_KIND.RIGHT_BOTTOM_BIG);
		// ModeButton has already stored PushButton for leftTop, so += appends BackItem and a Click
		// runs PushButton then BackItem; without that earlier entry the indexer read would throw
		// KeyNotFoundException.
		OnClick[leftTop.GetComponent<Button>()] += big.AddComponent<MainButton>().BackItem;
		// The ChangeButton on the big button starts with enabled set to false.
		AddTo<ChangeButton>(big, "buttonType", ChangeButton.ChangeType.TYPE_CHANGE_EQUIP, "enabled", false);
		Child(big, "GohukuCheckIcon").SetActive(false);
		GameObject small = ModeButton(canvas, "RightBottomSmallButton", MainModeChangeButton.MAIN_BUTTON_KIND.RIGHT_BOTTOM_SMALL);
		Child(small, "GohukuIcon");
		// Three place sprites go to MainSceneManager as placeSprite; the image starts on the
		// first.
		Sprite[] places = Arts("Place", 3);
		Image place = UI<Image>(canvas, "MainPlaceImage");
		place.sprite = places[0];
		GameObject menuButton = UI<Button>(canvas, "MenuButton").gameObject;

		MainSceneManager manager = Add<MainSceneManager>(new GameObject("MainSceneManager"), "mainMenuUI", menu, "setUpUI", setUp, "setUpItemPanel", itemPanel,
			"equipmentUI", equipment, "equipmentNekoPanel", nekoPanel, "equipmentAddPanel", addPanel, "leftTopButton", leftTop, "rightBottomGoButton", big,
			"rightBottomSmallButton", small, "mainPlaceImage", place.gameObject, "placeSprite", places);
		// Here the right-top button is the MenuButton and the close sprite is the left-top change
		// sprite.
		Add<PanelManager>(new GameObject("PanelManager"), "state", PanelManager.SCENE_STATE.MAIN, "parentObject", panels, "noticePanelParent", notices,
			"leftTopButton", leftTop, "rightTopButton", menuButton, "leftTopButtonChangeSprite", Art("Close"), "fishEmptyPanelPrefab", Panel("FishEmptyPanel"),
			"GetDonyatsuPrefab", Panel("GetDonyatsuPanel"), "heartEmptyPrefab", Panel("HeartEmptyPanel"));
		// Activating the canvas wakes everything under it; the screens ScreenUI left inactive stay
		// inactive.
		canvas.SetActive(true);
		return manager;
	}

	/// <summary>The animation event each screen's "isIn" clip sends, beside MainModeChangeAnimation.ButtonChange at its end.</summary>
	static readonly string[][] InEvents = { new[] { "SetUpUI", "ItemPanelInAnimation" }, new[] { "EquipmentUI", "NekoPanelInAnimation" } };

	/// <summary>
	/// The screens' slide clips run to their end: "isOut" clips hide their screen (AnimationFunction.NonActive),
	/// "isIn" clips slide their panel in, then the buttons come back and input is on again.
	/// </summary>
	public static void SlidesEnd()
	{
		// A frame runs before the sweep and another after the messages, around the hand-sent
		// events.
		StandIn.Frame();
		// Only animators whose object carries AnimationFunction, the screens ScreenUI builds, are
		// visited, and FindObjectsOfType skips inactive objects, so hidden screens get nothing.
		foreach (Animator a in UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.GetComponent<AnimationFunction>()))
		{
			// isOut is checked first, so a screen with both bools set only gets NonActive; with
			// isIn, SetUpUI gets ItemPanelInAnimation, EquipmentUI gets NekoPanelInAnimation and
			// any other screen gets no event.
			if (a.GetBool("isOut")) a.SendMessage("NonActive", SendMessageOptions.DontRequireReceiver);
			else if (a.GetBool("isIn")) foreach (string[] e in InEvents.Where(e => e[0] == a.name)) a.SendMessage(e[1], SendMessageOptions.DontRequireReceiver);
		}
		// FindObjectOfType returns a single object, so ButtonChange and EventSystemOn each reach
		// one screen's component, and these sends require a receiver; at least one active screen
		// is needed.
		UnityEngine.Object.FindObjectOfType<MainModeChangeAnimation>().SendMessage("ButtonChange");
		UnityEngine.Object.FindObjectOfType<AnimationFunction>().SendMessage("EventSystemOn");
		StandIn.Frame();
	}

	/// <summary>
	/// Built inactive like Main, then activated once the icon maker, scroll, arrows and data panel
	/// are linked.
	/// </summary>
	public static GalleryButton Gallery()
	{
		new GameObject("EventSystem", typeof(EventSystem));
		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		canvas.SetActive(false);
		// This icon maker is shared by the equip button maker and both arrows.
		ListIconMaker icons = AddTo<ListIconMaker>(Child(canvas, "ListIconGallery"), "type", ListIconMaker.TYPE.TYPE_GALLERY_EQUIP, "_drawNumGroup", 2);
		GameObject content = Child(canvas, "ContentGallery");
		ButtonScroll scroll = AddTo<ButtonScroll>(content, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.3);
		AddTo<GalleryEquipButtonMaker>(Child(content, "GalleryEquipButtons"), "baseObject", StandIn.Prefab("GalleryEquipButton", typeof(Image), typeof(Button)),
			"UnknownObject", StandIn.Prefab("Unknown", typeof(Image)), "iconMaker", icons, "betweenX", 100f);
		// Both arrows get the same type, icon maker and scroll; only their object names differ.
		foreach (string arrow in new[] { "NextArrow", "BackArrow" })
			AddTo<ArrowButton>(UI<Button>(canvas, arrow).gameObject, "type", ArrowButton.TYPE.TYPE_GALLERY_EQUIP, "iconMaker", icons, "buttonScroll", scroll);
		GameObject data = Child(canvas, "EquipmentData");
		AddTo<NekoEquipmentDataPanel>(data, "equipNameText", UI<Text>(data, "EquipName"), "nowLevelText", UI<Text>(data, "NowLevel"),
			"maxLevelText", UI<Text>(data, "MaxLevel"), "skillText", UI<Text>(data, "Skill"));
		GalleryButton gallery = AddTo<GalleryButton>(UI<Button>(canvas, "BackButton").gameObject);
		canvas.SetActive(true);
		return gallery;
	}

	/// <summary>The capsule toy: the rarity weights 4:1 and a table per rarity holding outfits (first outfits, then "tama001").</summary>
	public static CapsuleData CapsuleToy()
	{
		new GameObject("EventSystem", typeof(EventSystem));
		GameObject capsule = new GameObject("CapsuleData");
		// Kept inactive until the tables, their outfits and rareProbability exist, so CapsuleData
		// and the tables wake with everything set.
		capsule.SetActive(false);
		for (int r = 0; r < 2; r++)
		{
			GameObject table = Child(capsule, "Table" + r);
			AddTo<CapsuleDataTable>(table, "rarity", (CapsuleDataTable.Rarity)r);
			for (int i = 0; i < (r == 0 ? NekoKeys.Length : 1); i++)
				AddTo<EquipmentData>(Child(table, NekoKeys[i] + "00" + r), "id", (NekoData.NekoId)i, "localKey", "00" + r);
		}
		// One weight per table, index matching the rarity r given to each table above.
		CapsuleData data = AddTo<CapsuleData>(capsule, "rareProbability", new[] { 4f, 1f });
		capsule.SetActive(true);
		// The back button is a root object with no canvas parent.
		Add<MoveSceneButton>(new GameObject("BackButton", typeof(Button)), "moveSceenName", "Main", "fadeTime", 0.3f);
		return data;
	}

	/// <summary>The lasting EquipmentManager of "Init", with the gallery's animated cat under it (shown only in the gallery).</summary>
	static void EquipmentManagerObject()
	{
		// Built inactive so EquipmentManager wakes with galleryAnim already set; the animated cat
		// inside stays hidden after the manager is activated.
		GameObject manager = new GameObject("EquipmentManager");
		manager.SetActive(false);
		GameObject gallery = Child(manager, "AnimGallery");
		GameObject cat = Child(gallery, "Main");
		cat.AddComponent<SpriteRenderer>();
		cat.AddComponent<Animator>();
		cat.SetActive(false);
		AddTo<EquipmentManager>(manager, "galleryAnim", gallery);
		manager.SetActive(true);
	}

	/// <summary>A screen: its slide Animator and the clips' event receivers; only the menu is shown at first.</summary>
	static GameObject ScreenUI(GameObject canvas, string name)
	{
		GameObject screen = Child(canvas, name);
		screen.AddComponent<Animator>();
		screen.AddComponent<AnimationFunction>();
		screen.AddComponent<MainModeChangeAnimation>();
		// Only "MainMenuUI" stays active; every other screen starts hidden and is shown by the
		// mode changes.
		screen.SetActive(name == "MainMenuUI");
		return screen;
	}

	/// <summary>A mode button; its OnClick runs MainModeChangeButton.PushButton (the left-top one, the set-up screen's back, also MainButton.BackItem).</summary>
	static GameObject ModeButton(GameObject canvas, string name, MainModeChangeButton.MAIN_BUTTON_KIND kind)
	{
		Button button = UI<Button>(canvas, name);
		button.gameObject.AddComponent<Image>();
		// Plain assignment stores PushButton, replacing any earlier entry for this Button; Main's
		// += for the left-top button relies on it coming first.
		OnClick[button] = AddTo<MainModeChangeButton>(button.gameObject, "kind", kind, "buttonSprite", Arts(name, 4)).PushButton;
		return button.gameObject;
	}

	/// <summary>A button whose OnClick names OpenPanelButton.CallMakePanel (or CallMakeTradePanel, CallMakeNoticePanel).</summary>
	static GameObject Opener(GameObject parent, string name, GameObject panel, params Type[] more)
	{
		// The Button is added on a new child of parent, and any extra component types go on before
		// the OpenPanelButton.
		GameObject button = UI<Button>(parent, name).gameObject;
		foreach (Type t in more) button.AddComponent(t);
		AddTo<OpenPanelButton>(button, "nextMakePanelPrefab", panel);
		return button;
	}

	/// <summary>
	/// Adds T to the object Child returns for parent and name, and returns the component, not the
	/// object.
	/// </summary>
	static T UI<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static GameObject Number(GameObject go)
	{
		// The renderer draws onto its own object and uses the eleven shared Digits sprites.
		AddTo<ScoreAmountRender>(go, "NumImage", go, "numberSprite", Digits, "displayBetweenX", 20f);
		return go;
	}

	static GameObject LabelPrefab(string name)
	{
		// A label prefab is an empty prefab with one child named "Text" carrying a Text.
		GameObject label = StandIn.Prefab(name);
		PrefabChild(label, "Text", typeof(Text));
		return label;
	}

	static GameObject PlayDataPanel()
	{
		GameObject panel = Panel("PlayDataPanel");
		// nekoPlayCount gets one Text per cat key, five in NekoKeys order, each on its own child
		// prefab.
		AddTo<PlayDataPanel>(panel, "bestScoreNumber", Number(PrefabChild(panel, "BestScore")), "bestFishNumber", Number(PrefabChild(panel, "BestFish")),
			"bestDistanceNumber", Number(PrefabChild(panel, "BestDistance")), "playCountNumber", Number(PrefabChild(panel, "PlayCount")),
			"nekoPlayCount", NekoKeys.Select(k => PrefabChild(panel, k + "PlayCount", typeof(Text)).GetComponent<Text>()).ToArray(),
			"UseNekoImage", PrefabChild(panel, "UseNeko", typeof(Image)).GetComponent<Image>());
		return panel;
	}

	/// <summary>The settings panel ("その他").</summary>
	static GameObject EtcPanel()
	{
		GameObject panel = Panel("EtcPanel");
		// The UserID child carries both Text and UserIDText; the IDText child handed to EtcPanel
		// is a separate object.
		PrefabChild(panel, "UserID", typeof(Text), typeof(UserIDText));
		AddTo<EtcPanel>(panel, "IDText", PrefabChild(panel, "IDText", typeof(Text)).GetComponent<Text>(), "homePageURL", "https://tamarun.example/",
			"questionURL", "https://tamarun.example/question", "twetterURL", "https://twitter.example/tamarun", "volumuSwitchSprite", Arts("Volume", 2),
			"volumuButton", PrefabChild(panel, "VolumeButton", typeof(Image), typeof(Button)).GetComponent<Button>());
		return panel;
	}

	/// <summary>The movie panel: plays left today and the button that plays an ad for a donyatsu.</summary>
	static GameObject MoviePanel()
	{
		GameObject panel = Panel("MoviePanel");
		GameObject button = PrefabChild(panel, "MovieButton", typeof(Image), typeof(Button));
		// The reward is one donyatsu with the movie-play reason, kept on a child of the button so
		// MovieButton can hold it as rewardData.
		PresentData reward = AddTo<PresentData>(PrefabChild(button, "Reward"), "_category", PresentData.CATEGORY.PRESENT_DONYATSU, "_presentNum", 1,
			"_reason", PresentData.REASON.REASON_MOVIE_PLAY);
		AddTo<MovieButton>(button, "rewardData", reward);
		AddTo<MoviePanel>(panel, "NowCountText", PrefabChild(panel, "NowCount", typeof(Text)).GetComponent<Text>(), "MovieButton", button.GetComponent<Button>());
		return panel;
	}
}
