/*
 * Walks the main menu through its modes, panels, cat and outfit choice, run items, capsule toy,
 * gallery, records, settings, ads and sound. Most tests enter through StartMain. It saves the
 * tutorial flag and then, for each scene it needs, launches again on the test's folder, adds the
 * audio managers and runs "Init" until that scene has faded in. A start at "Main" passes through
 * the login bonus first, so the menu is reached as a second launch that day. Press pairs a click
 * with the end of its slide clips, which the mode checks depend on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Mode = MainSceneManager.MAIN_SCENE_MODE;
using Object = UnityEngine.Object;

public class MainTests
{
	readonly string data = Host.NewDataPath();

	/// <summary>
	/// A launch after the tutorial, the audio prefabs the title brings, then "Init" sets the data up
	/// and goes on to the day's login bonus; for "Main", with saved data, a later launch that day.
	/// </summary>
	MainSceneManager StartMain(Action saved = null, string first = "Main")
	{
		Scenes.Launch(data);
		SaveManager.Instance.SetInt(GameManager.TUTORIAL_KEY, 1);
		// For "Main" the loop runs twice: first to the login bonus, then a second launch that
		// opens the menu directly. saved runs only before the second launch, after the day's login
		// has been recorded.
		foreach (string scene in first == "Main" ? new[] { "LoginBonus", "Main" } : new[] { first })
		{
			if (scene == "Main" && saved != null) saved();
			PlayerPrefs.Save();
			Scenes.Launch(data);
			// The title is skipped, so the audio prefabs it would bring are instantiated here
			// before "Init" runs.
			Object.Instantiate(Scenes.AudioManagerPrefab());
			Object.Instantiate(Scenes.SoundChangeManagerPrefab());
			Scenes.BuildMainScenesOnLoad();
			SceneManager.sceneLoaded += (loaded, mode) => { if (loaded.name == "LoginBonus") Scenes.LoginBonus(); };
			Scenes.Init();
			Scenes.InitEconomy();
			// Arrive waits until the scene is active and its fade is done; its result is asserted,
			// so a wrong scene fails here.
			Assert.True(Arrive(scene));
		}
		// Found after the last arrival, so it belongs to the menu scene the caller will use.
		return Object.FindObjectOfType<MainSceneManager>();
	}

	static bool Arrive(string scene)
	{
		return StandIn.RunUntil(() => SceneManager.GetActiveScene().name == scene && !FadeManager.instance.isFading);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	/// <summary>A mode button is pressed; the slide clips run to their end.</summary>
	static void Press(string button)
	{
		Scenes.Click(Get<Button>(button));
		// Mode changes slide panels in and out, and the new mode's buttons exist only after the
		// slides end.
		Scenes.SlidesEnd();
	}

	[Fact]
	public void J16_ScreenModesSwitchWithTheirButtonsAndTheCapsuleToyReturnsToTheOutfits()
	{
		MainSceneManager main = StartMain();
		EventSystem input = Object.FindObjectOfType<EventSystem>();
		// The mode change starts with input disabled and the left-top button absent; both come
		// back only when the slide clips end.
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.Equal(Mode.SET_UP, main.nowMode);
		Assert.False(input.enabled);
		Assert.Null(Find("LeftTopButton"));
		Scenes.SlidesEnd();
		Assert.True(input.enabled);
		Assert.Null(Find("MainMenuUI"));
		Assert.NotNull(Find("SetUpItemPanel"));
		Assert.Equal("Place1", Get<Image>("MainPlaceImage").sprite.name);
		Assert.Equal("LeftTopButton1", Get<Image>("LeftTopButton").sprite.name);

		// From the setup screen the outfits open in EQUIPMENT mode and remember SET_UP as the mode
		// to return to.
		Press("RightBottomSmallButton");
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.Equal(Mode.SET_UP, main.returnNagayaMode);
		Assert.Null(Find("RightBottomSmallButton"));
		Assert.NotNull(Find("Canvas/RightBottomBigButton/GohukuCheckIcon"));
		Assert.Null(Find("SetUpItemPanel"));

		Press("LeftTopButton");
		Assert.Equal(Mode.SET_UP, main.nowMode);
		Press("RightBottomSmallButton");
		// Leaving the outfits for the capsule toy records NAGAYA_TO_SETUP. The toy's back button
		// then returns to "Main" in EQUIPMENT mode, and the left-top button goes on to SET_UP.
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.Equal(GameManager.RETURN_MAIN_MODE.NAGAYA_TO_SETUP, GameManager.instance.returnMainMode);
		Assert.True(Arrive("CapsuleToy"));
		Get<MoveSceneButton>("BackButton").MoveScene();
		Assert.True(Arrive("Main"));
		// The menu scene was loaded again, so the manager is looked up anew instead of using the
		// old reference.
		main = Object.FindObjectOfType<MainSceneManager>();
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.NotNull(Find("EquipmentUI"));
		Assert.Null(Find("MainMenuUI"));
		Assert.True(Object.FindObjectOfType<EventSystem>().enabled);
		Press("LeftTopButton");
		Assert.Equal(Mode.SET_UP, main.nowMode);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J17_PanelsOpenAsAStackATradeReplacesTheOldOneAndTheQuitDialogOpensOnce()
	{
		StartMain();
		PanelManager panels = Object.FindObjectOfType<PanelManager>();
		// An open panel locks the menu button and turns the left-top button into a close button.
		Get<OpenPanelButton>("TradeButton").CallMakeTradePanel();
		Assert.False(Get<Button>("MenuButton").interactable);
		Assert.Equal("Close", Get<Image>("LeftTopButton").sprite.name);
		Get<OpenPanelButton>("NoticeButton").CallMakeNoticePanel();
		// Opening the trade panel again while it lies under the notice moves it to the top. One
		// trade panel remains, above the notice, with nothing under the notice.
		Get<OpenPanelButton>("TradeButton").CallMakeTradePanel();
		StandIn.Frame();
		Assert.Single(Object.FindObjectsOfType<MenuPanel>(), p => p.name == "TradePanel(Clone)");
		MenuPanel top = panels.nowOpenPanel.GetComponent<MenuPanel>();
		Assert.Equal(new[] { "TradePanel(Clone)", "InfoPanel(Clone)" }, new[] { top.name, top.prev.name });
		Assert.Null(top.prev.prev);

		// Closing removes only the top panel. CallDestroyPanel on the notice then empties the
		// stack, which unlocks the menu button and restores the left-top sprite.
		Press("LeftTopButton");
		Assert.Equal("InfoPanel(Clone)", panels.nowOpenPanel.name);
		Get<OpenPanelButton>("NoticeButton").CallDestroyPanel();
		StandIn.Frame();
		Assert.False(panels.PanelOpenCheck());
		Assert.True(Get<Button>("MenuButton").interactable);
		Assert.Equal("LeftTopButton0", Get<Image>("LeftTopButton").sprite.name);

		// Escape twice, a frame apart, still makes only one quit dialog; closing it leaves no
		// panel open and clears isOpenQuit.
		Input.PressKey(KeyCode.Escape);
		StandIn.Frame();
		Input.PressKey(KeyCode.Escape);
		StandIn.Frame();
		Assert.Single(Object.FindObjectsOfType<CheckQuit>());
		Object.FindObjectOfType<CheckQuit>().DestroyObj();
		StandIn.Frame();
		Assert.False(panels.PanelOpenCheck());
		Assert.False(Object.FindObjectOfType<MainMenu>().isOpenQuit);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void AnActiveButtonSwitchesTheAnimationFlagsOfItsAnimator()
	{
		Scenes.Launch(data);
		ActiveButton button = new GameObject("ActiveButton", typeof(Animator)).AddComponent<ActiveButton>();
		// Both flags name the same parameter, so on must set that bool and off must clear it.
		button.OnAnimetionFlag = button.OffAnimetionFlag = "IsOpen";
		StandIn.Frame();
		button.AnimationOn();
		Assert.True(button.GetComponent<Animator>().GetBool("IsOpen"));
		button.AnimationOff();
		Assert.False(button.GetComponent<Animator>().GetBool("IsOpen"));
	}

	static T Cat<T>(NekoData.NekoId id) where T : Component
	{
		// First throws if no cat button on screen has that ID, which fails the calling test.
		return Object.FindObjectsOfType<NekoButton>().First(b => b.nekoId == id).GetComponent<T>();
	}

	[Fact]
	public void J18_AChosenCatIsSavedAndItsSpritesAndProfileFollow()
	{
		MainSceneManager main = StartMain();
		// The miko trade costs the 5 donyatsu added here, and the count ending at 0 shows the
		// trade was paid.
		PurchasableCurrencyManager.instance.AddCurrency(5);
		PanelManager panels = Object.FindObjectOfType<PanelManager>();
		Get<OpenPanelButton>("TradeButton").CallMakeTradePanel();
		StandIn.Frame();
		panels.nowOpenPanel.GetComponent<TradeItemPanel>().CheckDonyatsuTrade("miko");
		StandIn.Frame();
		panels.nowOpenPanel.GetComponent<CheckTradePanel>().ExecuteTrade();
		Assert.Equal(0, PurchasableCurrencyManager.instance.currencyCount);
		Press("LeftTopButton");
		Press("LeftTopButton");
		Press("RightBottomSmallButton");
		// On the cat choice screen the chosen cat tama has the NekoChoice0 sprite, and the three
		// cats besides tama and miko are locked.
		Assert.Equal("NekoChoice0", Cat<Image>(NekoData.NekoId.ID_TAMANOJOU).sprite.name);
		Assert.False(Cat<Button>(NekoData.NekoId.ID_LU_AND_CY).interactable);
		Assert.Equal(3, Object.FindObjectsOfType<Image>().Count(i => i.name == "Imagelock"));
		Assert.Equal("tama", Get<Text>("NekoName").text);

		// Choosing miko saves cat 1 and its outfit miko000 and moves to EQUIPMENT_2. The choice
		// sprites, outfit image, name and profile all switch to miko.
		Cat<NekoButton>(NekoData.NekoId.ID_MIKOGAMI).PushButton();
		Scenes.SlidesEnd();
		Assert.Equal(Mode.EQUIPMENT_2, main.nowMode);
		Assert.Equal(1, SaveManager.Instance.GetInt(PlayerDataManager.SELECT_NEKO_KEY, 0));
		Assert.Equal("miko000", PlayerPrefs.GetString(PlayerDataManager.SELECT_EQUIP_KEY, ""));
		Assert.Equal("Neko0", Cat<Image>(NekoData.NekoId.ID_TAMANOJOU).sprite.name);
		Assert.Equal("NekoChoice1", Cat<Image>(NekoData.NekoId.ID_MIKOGAMI).sprite.name);
		Assert.Equal("miko000Run", Get<Image>("NowEquipment").sprite.name);
		Assert.Equal("miko", Get<Text>("NekoName").text);
		Assert.Equal("mikoProfile", Get<Image>("NekoProfile").sprite.name);
		Assert.Equal("miko000Choice", Object.FindObjectOfType<EquipButton>().GetComponent<Image>().sprite.name);
		Assert.Empty(StandIn.errors);
	}

	/// <summary>The second outfit's fish rate (inspector values of "tama001"): 100 % at level 1, 5 more a level.</summary>
	static void FishRate()
	{
		// The values are set on the shared outfit data, so they hold for the rest of the test; at
		// level 2, from an owned count of 2, the rate is 105 %.
		RateUpGetSnack rate = EquipmentDataManager.Instance.GetEquipmentData("tama001").GetComponent<RateUpGetSnack>();
		rate.rateUpDefaultGetSnack = 100f;
		rate.rateUpGetSnack = 5f;
	}

	[Fact]
	public void J19_AnOwnedOutfitShowsItsDetailAndIsSavedForTheCat()
	{
		MainSceneManager main = StartMain();
		FishRate();
		Press("RightBottomSmallButton");
		Cat<NekoButton>(NekoData.NekoId.ID_TAMANOJOU).PushButton();
		Scenes.SlidesEnd();
		// Before it is owned, tama001 is disabled and shows the unknown mark.
		EquipButton locked = Object.FindObjectsOfType<EquipButton>().First(b => b.equipKey == "tama001");
		Assert.False(locked.GetComponent<Button>().interactable);
		Assert.NotNull(locked.transform.Find("Unknown(Clone)"));

		// After two are added, the outfit list is left and entered again so its button reads the
		// new count.
		EquipmentDataManager.Instance.AddEquipmentHasCount("tama001", 2);
		Press("RightBottomSmallButton");
		Cat<NekoButton>(NekoData.NekoId.ID_TAMANOJOU).PushButton();
		Scenes.SlidesEnd();
		EquipButton outfit = Object.FindObjectsOfType<EquipButton>().First(b => b.equipKey == "tama001");
		Assert.True(outfit.GetComponent<Button>().interactable);
		// Choosing the outfit shows its name, run sprite and ability text with 105 % and marks it
		// as chosen; the confirm button becomes usable a frame later.
		outfit.PushButton();
		Assert.Equal("tama001", Get<Text>("Name").text);
		Assert.Equal("tama001Run", Get<Image>("Image").sprite.name);
		Assert.Equal("能力： おさかな獲得アップ  105  ％\r\n能力： 滑空\r\n", Get<Text>("Param").text);
		Assert.Equal("tama001Choice", outfit.GetComponent<Image>().sprite.name);
		StandIn.Frame();
		Assert.True(Get<Button>("RightBottomBigButton").interactable);

		// Confirming returns to EQUIPMENT and saves the outfit both as the player's key and under
		// Equip0 for cat 0.
		Press("RightBottomBigButton");
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.Equal("tama001", PlayerDataManager.Instance.equipKey);
		Assert.Equal("tama001", PlayerPrefs.GetString("Equip0", ""));
		Assert.Empty(StandIn.errors);
	}

	static ItemButton Item(ItemData.ITEM_KIND kind)
	{
		return Object.FindObjectsOfType<ItemButton>().First(b => b.kind == kind);
	}

	/// <summary>An item button is pressed; a frame passes before the next press.</summary>
	static void Push(ItemData.ITEM_KIND kind)
	{
		Item(kind).PushButton();
		StandIn.Frame();
	}

	static AudioSource Sound(string name)
	{
		// Searches the audio manager's children by name; First throws if no source has that name.
		return AudioManager.instance.GetComponentsInChildren<AudioSource>().First(s => s.name == name);
	}

	[Fact]
	public void J20_AnItemUsesTheStockFirstElseItsPriceInFishAndTooFewFishOpensAPanel()
	{
		// With 250 fish and one jump-power item in stock, the item row shows the stock count 1 and
		// then the other items' prices, 200 to 700.
		StartMain(() => { FishManager.Instance.AddFish(250); ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER, 1, true); });
		Press("RightBottomBigButton");
		Assert.Equal(new[] { "1", "200", "300", "400", "500", "600", "700" }, Find("ItemTexts").GetComponentsInChildren<Text>().Select(t => t.text));
		RunReadyManager ready = RunReadyManager.Instance;
		// The stocked item is used first, so the stock drops to 0 and nothing is added to the
		// price.
		Push(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER);
		Assert.Equal(0, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER).Count);
		Assert.Equal(0, ready.totalItemPrice);
		Push(ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP);
		Assert.Equal(200, ready.totalItemPrice);
		// Pausing and resuming keep the choices: the stocked item stays in use and the saved stock
		// is still 1 at this point.
		StandIn.Pause(true);
		StandIn.Pause(false);
		Assert.Equal(200, ready.totalItemPrice);
		Assert.True(ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER).IsUse);
		Assert.Equal(1, SaveManager.Instance.GetInt("Item:item0", 0));
		// The glide item would push the total past the 250 fish held, so it is refused with the
		// empty-fish panel and the total stays 200. Only the two accepted picks played the decide
		// sound.
		Push(ItemData.ITEM_KIND.ITEM_GLIDE_ACTION_ON);
		Assert.Equal(200, ready.totalItemPrice);
		Assert.Equal("FishEmptyPanel(Clone)", Object.FindObjectOfType<PanelManager>().nowOpenPanel.name);
		Assert.Equal(new[] { true, true, false }, ready.isUse.Take(3));
		Assert.Equal(2, Sound("01_decide_1").oneShots.Count);

		// Pressing a chosen item again cancels it: the total goes back to 0 with the cancel sound,
		// and no fish have been taken yet.
		Push(ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP);
		Assert.Equal(0, ready.totalItemPrice);
		Assert.False(ready.GetItemUse((int)ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP));
		Assert.Single(Sound("03_cancel").oneShots);
		Assert.Equal(250, FishManager.Instance.fishCount);

		Object.FindObjectOfType<PanelManager>().destroyPanel();
		StandIn.Frame();
		// A pick is made and then left by going back to the menu. When the run setup opens again
		// it is undone: stock 1 and 200 show, the total is 0 and no item is in use.
		Push(ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP);
		Press("LeftTopButton");
		Press("RightBottomBigButton");
		Assert.Equal(new[] { "1", "200" }, Find("ItemTexts").GetComponentsInChildren<Text>().Take(2).Select(t => t.text));
		Assert.Equal(0, ready.totalItemPrice);
		Assert.Equal(new[] { false, false }, Object.FindObjectsOfType<ItemButton>().OrderBy(b => b.kind).Take(2).Select(b => b.IsUse));
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void AnItemBoughtWithFishAfterARunOnItsStockIsCancelledForItsPrice()
	{
		StartMain(() => { SaveManager.Instance.SetInt(FishManager.FISH_KEY, 1000); SaveManager.Instance.SetInt("stamina", 1); SaveManager.Instance.SetInt("Item:item0", 1); });
		Press("RightBottomBigButton");
		Item(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER).PushButton();
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.True(Arrive("FreeRun"));
		new GameObject("EventSystem", typeof(EventSystem));
		GameManager.instance.LoadScene("Main", 1f);
		Assert.True(Arrive("Main"));
		Press("RightBottomBigButton");
		// The run spent the stock, so the same item now costs 100 fish, and a second press cancels
		// exactly that price back to 0; the stock stays 0.
		Item(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER).PushButton();
		Assert.Equal(100, RunReadyManager.Instance.totalItemPrice);
		Item(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER).PushButton();
		Assert.Equal(0, RunReadyManager.Instance.totalItemPrice);
		Assert.Equal(0, ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER).Count);
	}

	[Fact]
	public void J21_ARunTakesTheOutfitAndItemsIntoTheCatChargesFishAndAHeartOrAsksForAHeart()
	{
		// 1000 fish and two of tama001, worn by cat 0, so with FishRate the fish bonus comes to
		// 105 %.
		StartMain(() =>
		{
			SaveManager.Instance.SetInt(FishManager.FISH_KEY, 1000);
			SaveManager.Instance.SetInt("Neko[0]001", 2);
			PlayerPrefs.SetString("Equip0", "tama001");
		});
		FishRate();
		Press("RightBottomBigButton");
		Assert.False(Item(ItemData.ITEM_KIND.ITEM_GLIDE_ACTION_ON).GetComponent<Button>().interactable);
		Item(ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP).PushButton();
		Item(ItemData.ITEM_KIND.ITEM_GUTS_ONE).PushButton();
		// Starting needs a heart: without one, the heart-empty panel opens and no fade begins.
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.Equal("HeartEmptyPanel(Clone)", Object.FindObjectOfType<PanelManager>().nowOpenPanel.name);
		Assert.False(FadeManager.instance.isFading);

		StaminaManager.instance.AddStamina(1);
		// With one heart the run starts, and the cat gets the outfit's 105 % and a perfect-guard
		// value of 1. The two picks cost 1000 − 100 = 900 fish, the heart is spent, and GUTS_ONE
		// is no longer marked in use.
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		NekoParameter cat = EquipmentManager.instance.NekoParam;
		Assert.Equal(105f, cat.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_FISH_UP));
		Assert.Equal(1f, cat.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD));
		Assert.Equal(new[] { false, true, true, false, false, false }, Enumerable.Range(0, 6).Select(s => cat.IsValidSkill((NSkillAndParameter.SKILL_LIST)s)));
		Assert.Equal(100, FishManager.Instance.fishCount);
		Assert.Equal(0, StaminaManager.instance.staminaCount);
		Assert.False(ItemDataManager.Instance.GetItemData(ItemData.ITEM_KIND.ITEM_GUTS_ONE).IsUse);
		Assert.True(Arrive("FreeRun"));
		Assert.Equal(GameManager.RETURN_MAIN_MODE.MAIN, GameManager.instance.returnMainMode);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J22_TheCapsuleToyWeighsItsRaritiesAndDrawsAnOutfitFromTheAskedTable()
	{
		StartMain();
		Press("RightBottomSmallButton");
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.True(Arrive("CapsuleToy"));
		CapsuleData capsule = Object.FindObjectOfType<CapsuleData>();
		// Table 0 has rarity weights 80 and 20, and asking table 1 gives tama001.
		Assert.Equal(new[] { 80f, 20f }, new[] { capsule.GetProbablyValue(0), capsule.GetProbablyValue(1) });
		Assert.Equal("tama001", capsule.GetCapsule(1));
		// Thirty draws from table 0 must give between 2 and 5 different outfits, each a cat's
		// default outfit, its key plus 000.
		string[] drawn = Enumerable.Range(0, 30).Select(i => capsule.GetCapsule(0)).Distinct().ToArray();
		Assert.InRange(drawn.Length, 2, 5);
		Assert.Subset(Scenes.NekoKeys.Select(k => k + "000").ToHashSet(), drawn.ToHashSet());
	}

	[Fact]
	public void J23_TheGalleryShowsAbilitiesWithTheirMaximaAnimatesTurnsPagesAndReturnsToMain()
	{
		StartMain(() => { SaveManager.Instance.SetInt("Neko[0]001", 2); PlayerPrefs.SetString("Equip0", "tama001"); });
		FishRate();
		Get<MoveSceneButton>("ToGallery").MoveScene();
		Assert.True(Arrive("Gallery"));
		// Level 2 of 4 shows 105 % and a maximum of 115 %, which is 100 + 5 × (4 − 1) from
		// FishRate's values.
		Assert.Equal("能力： おさかな獲得アップ  105  ％  （最大値 : 115 ％ ）\r\n能力： 滑空\r\n", Get<Text>("Skill").text);
		Assert.Equal(new[] { "2", "/  4" }, new[] { Get<Text>("NowLevel").text, Get<Text>("MaxLevel").text });
		GalleryButton gallery = Object.FindObjectOfType<GalleryButton>();
		Animator cat = EquipmentManager.instance.galleryAnim.GetComponentInChildren<Animator>();
		// Two presses must play two different clips, each one of the three named.
		gallery.NekoRandomAnimationButton();
		string first = cat.playing;
		gallery.NekoRandomAnimationButton();
		Assert.Subset(new[] { "Run", "Tmanojou@Glide", "Tamanojou@Dead" }.ToHashSet(), new[] { first, cat.playing }.ToHashSet());
		Assert.NotEqual(first, cat.playing);

		Transform content = Find("ContentGallery").transform;
		// Each arrow press gets 30 frames; the position is compared to 3 decimal places.
		Get<ArrowButton>("NextArrow").PushNext();
		StandIn.Frames(30);
		Get<ArrowButton>("NextArrow").PushNext();
		StandIn.Frames(30);
		Assert.Equal(-200f, content.localPosition.x, 3);
		Get<ArrowButton>("BackArrow").PushBack();
		StandIn.Frames(30);
		Assert.Equal(0f, content.localPosition.x, 3);

		// Leaving the gallery returns to "Main" and hides the gallery cat.
		gallery.EndGalleryButton();
		Assert.True(Arrive("Main"));
		Assert.False(cat.gameObject.activeSelf);
		Assert.Empty(StandIn.errors);
	}

	/// <summary>Saved records: best score, fish and distance, plays per cat, a new record, and maybe the best score's outfit.</summary>
	static void Records(bool withOutfit)
	{
		// The best score is saved as text, and the play counts 3 and 2 add up to the 5 plays the
		// panel shows.
		SaveManager.Instance.SetString(PlayerDataManager.HISCORE_KEY, "12345");
		SaveManager.Instance.SetInt(PlayerDataManager.HIFISH_KEY, 67);
		SaveManager.Instance.SetInt(PlayerDataManager.HIDISTANCE_KEY, 890);
		SaveManager.Instance.SetInt("NekoUseCount[0]", 3);
		SaveManager.Instance.SetInt("NekoUseCount[1]", 2);
		SaveManager.Instance.SetInt(PlayerDataManager.SCORE_UPDATE_KEY, 1);
		if (withOutfit) PlayerPrefs.SetString(PlayerDataManager.HISCORE_SELECT_EQUIP, "tama000");
	}

	/// <summary>The number a ScoreAmountRender shows: its digit images, least significant first.</summary>
	static string Shown(string number)
	{
		// Reversing the digit images puts the most significant digit first, so the string reads as
		// the number.
		return string.Concat(Find(number).GetComponentsInChildren<Image>().Reverse().Select(i => i.sprite.name));
	}

	static string[] PlaysPerCat()
	{
		// One text per cat key, in the order of Scenes.NekoKeys.
		return Scenes.NekoKeys.Select(k => Get<Text>(k + "PlayCount").text).ToArray();
	}

	[Fact]
	public void J24_PlayDataShowsTheRecordsAndPlaysPerCatAndTheNewRecordMarkUntilLookedAt()
	{
		StartMain(() => Records(true));
		// The new-record flag lights the best score button until the record is looked at; opening
		// the panel a frame later leaves it off.
		Animator mark = Get<Animator>("BestScoreButton");
		Assert.True(mark.GetBool("IsNewRecord"));
		Get<BestScoreButton>("BestScoreButton").LookNewRecord();
		Get<OpenPanelButton>("BestScoreButton").CallMakePanel();
		StandIn.Frame();
		Assert.False(mark.GetBool("IsNewRecord"));
		Assert.Equal(new[] { "12345", "67", "890", "5" }, new[] { "BestScore", "BestFish", "BestDistance", "PlayCount" }.Select(Shown));
		Assert.Equal(new[] { "3", "2", "0", "0", "0" }, PlaysPerCat());
		// The saved best-score outfit shows as its run sprite.
		Assert.Equal("tama000Run", Get<Image>("UseNeko").sprite.name);
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void PlaysPerCatShowWhenNoBestScoreOutfitIsRecorded()
	{
		StartMain(() => Records(false));
		Get<OpenPanelButton>("BestScoreButton").CallMakePanel();
		// Without a saved outfit the outfit image is absent, but the plays per cat still fill in.
		Assert.Null(Find("UseNeko"));
		Assert.Equal(new[] { "3", "2", "0", "0", "0" }, PlaysPerCat());
	}

	[Fact]
	public void J25_TheDaysFirstMenuShowsTheNoticeAFriendCatTheMissionBonusAndTheMoviesLeftOnce()
	{
		StartMain(null, "LoginBonus");
		// the login bonus draws today's missions, a run's result clears the first; then its start button to the menu
		DailyMissionManager.instance.ReflectPlayResult(10, 10, 10);
		Button start = Get<Button>("StartButton");
		Assert.True(StandIn.RunUntil(() => start.interactable));
		start.GetComponent<MoveSceneButton>().MoveScene();
		Assert.True(Arrive("Main"));
		GameObject top = Object.FindObjectOfType<PanelManager>().nowOpenPanel;
		// The day's first menu stacks the daily bonus over the notice. By then isClearNow[0] is
		// cleared, one daily bonus present is stocked and the first login is marked as seen.
		Assert.Equal(new[] { "GetDailyBonusPanel(Clone)", "NoticePanel(Clone)" }, new[] { top.name, top.GetComponent<MenuPanel>().prev.name });
		Assert.False(PlayerDataManager.Instance.isTodayLoginFirst);
		Assert.False(DailyMissionManager.instance.isClearNow[0]);
		Assert.Single(PresentStock.instance.GetPresentList(), p => p.reason == PresentData.REASON.REASON_DAILY_BONUS);
		Assert.StartsWith("0／100", Get<Text>("Progress").text);
		// A friend cat appears with one of the four other cats' profiles, alongside the ranking
		// and the movie panel's three views left.
		Assert.NotNull(Find("FriendNeko"));
		Assert.Contains(Get<Image>("NekoImage").sprite.name, new[] { "mikoProfile", "lucyProfile", "toraProfile", "monaProfile" });
		Assert.Equal("1500", Shown("RankingTop"));
		Get<OpenPanelButton>("MovieButton").CallMakePanel();
		Assert.Equal("3", Get<Text>("NowCount").text);

		// After a trip to the gallery the menu opens with no panel and no friend cat, so they are
		// shown only once.
		Get<MoveSceneButton>("ToGallery").MoveScene();
		Assert.True(Arrive("Gallery"));
		Object.FindObjectOfType<GalleryButton>().EndGalleryButton();
		Assert.True(Arrive("Main"));
		Assert.False(Object.FindObjectOfType<PanelManager>().PanelOpenCheck());
		Assert.Null(Find("FriendNeko"));
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J26_TheSettingsShowTheUserIdOpenTheLinksSwitchTheSoundAndClearTheCache()
	{
		StartMain(() => SaveManager.Instance.SetString("UserIDKey", "1234567890"));
		Get<OpenPanelButton>("SettingButton").CallMakePanel();
		StandIn.Frame();
		Assert.Equal(new[] { "1234567890", "1234567890" }, new[] { Get<Text>("IDText").text, Get<Text>("UserID").text });
		EtcPanel etc = Object.FindObjectOfType<EtcPanel>();
		// The three link buttons' URLs are recorded by Application in the order they were opened.
		etc.OpenHomePage();
		etc.OpenQuestionPage();
		etc.OpenTwetterPage();
		Assert.Equal(new[] { "https://tamarun.example/", "https://tamarun.example/question", "https://twitter.example/tamarun" }, Application.OpenedURLs);

		// Sound off sets music and effects to volume 0, saves OFF and swaps the button sprite; a
		// second call restores 1 and ON.
		etc.AudioControl();
		Assert.Equal(new[] { 0f, 0f }, new[] { Sound("bgm_main").volume, Sound("01_decide_1").volume });
		Assert.Equal("OFF", PlayerPrefs.GetString("AudioControlFlag", ""));
		Assert.Equal("Volume0", Get<Image>("VolumeButton").sprite.name);
		etc.AudioControl();
		Assert.Equal(new[] { 1f, 1f }, new[] { Sound("bgm_main").volume, Sound("01_decide_1").volume });
		Assert.Equal("ON", PlayerPrefs.GetString("AudioControlFlag", ""));

		etc.ClearCache();
		Assert.True(Arrive("Caution"));
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J37_AFinishedMovieAdPutsADonyatsuInThePresentBoxUntilTheDailyCap()
	{
		StartMain();
		Get<OpenPanelButton>("MovieButton").CallMakePanel();
		MovieButton movie = Object.FindObjectOfType<MovieButton>();
		// Four requests show only three ads. Each finished one raises and saves the movie count
		// and stocks one donyatsu with its panel. The saved present count of 4 is one more than
		// the three rewards, and no further movie is allowed.
		for (int i = 0; i < 4; i++) movie.PushSeeAdvertiseMovieButton();
		Assert.Equal(new[] { "rewardedVideo", "rewardedVideo", "rewardedVideo" }, UnityEngine.Advertisements.Advertisement.shownPlacements);
		Assert.Equal(3, AdvertisementMovieManager.instance.countPlayMovie);
		Assert.Equal(3, SaveManager.Instance.GetInt("CountPlayMovie", 0));
		Assert.Equal(3, PresentStock.instance.GetPresentList().Count(p => p.category == PresentData.CATEGORY.PRESENT_DONYATSU && p.presentNum == 1));
		Assert.Equal(4, SaveManager.Instance.GetInt("hasPresentNum", 0));
		Assert.Equal(3, Object.FindObjectsOfType<MenuPanel>().Count(p => p.name == "GetDonyatsuPanel(Clone)"));
		Assert.False(AdvertisementMovieManager.instance.OKToPlayMovie());
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J38_TheBannerShowsOnlyUnderTheSettingsAndWallAndInterstitialAdsHoldInputUntilClosed()
	{
		StartMain();
		AdfurikunUtility ads = Object.FindObjectOfType<AdfurikunUtility>();
		Assert.Equal("adfurikun-app", ads.banners.Single().appId);
		// The banner shows only while the settings panel is on top. Covering it with the notice
		// hides it, closing the notice shows it again, and closing settings hides it.
		Get<OpenPanelButton>("SettingButton").CallMakePanel();
		Assert.True(ads.banners[0].shown);
		Get<OpenPanelButton>("NoticeButton").CallMakeNoticePanel();
		Assert.False(ads.banners[0].shown);
		Get<OpenPanelButton>("NoticeButton").CallDestroyPanel();
		Assert.True(ads.banners[0].shown);
		Get<OpenPanelButton>("NoticeButton").CallDestroyPanel();
		Assert.False(ads.banners[0].shown);

		EventSystem input = Object.FindObjectOfType<EventSystem>();
		// The left-top button shows the wall ad, which holds input until it closes a frame later;
		// an interstitial with canShowInters set does the same.
		Get<MainModeChangeButton>("LeftTopButton").PushButton();
		Assert.False(input.enabled);
		StandIn.Frame();
		Assert.True(input.enabled);
		AdfurikunManager.instance.canShowInters = true;
		AdfurikunManager.instance.CheckOpenInters();
		Assert.False(input.enabled);
		StandIn.Frame();
		Assert.True(input.enabled);
		// A second request shows nothing more. With banner lines filtered out, the log holds one
		// wall ad and one interstitial, each with its close call.
		AdfurikunManager.instance.CheckOpenInters();
		Assert.Equal(new[] { "showWall", "close AdfurikunWallAdClose", "showInters 0", "close AdfurikunIntersAdClose" }, ads.log.Where(l => !l.Contains("Banner")));
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J38_AnInterstitialThatCannotBeShownGivesInputBackAndCanBeAskedForAgain()
	{
		StartMain();
		AdfurikunUtility ads = Object.FindObjectOfType<AdfurikunUtility>();
		EventSystem input = Object.FindObjectOfType<EventSystem>();
		AdfurikunManager.instance.canShowInters = true;
		AdfurikunManager.instance.CheckOpenInters();
		// When the interstitial is reported as not displayed, input comes back and the next
		// request shows it again, which makes two show calls.
		AdfurikunManager.instance.AdfurikunIntersAdNotDisplayed(0);
		Assert.True(input.enabled);
		AdfurikunManager.instance.CheckOpenInters();
		Assert.Equal(2, ads.log.Count(l => l == "showInters 0"));
	}

	[Fact]
	public void J38_WithoutTheAdUtilityWallAndInterstitialAdsLeaveInputOn()
	{
		// Only the menu is set up, with no ad utility, so neither ad call disables input.
		Scenes.Launch(data);
		Scenes.Menu();
		StandIn.Frame();
		AdfurikunManager.instance.ShowWallAd();
		AdfurikunManager.instance.ShowIntersAd(0);
		Assert.True(Object.FindObjectOfType<EventSystem>().enabled);
	}

	[Fact]
	public void AWallAdAfterMainLoadsAgainHoldsTheNewScenesInput()
	{
		StartMain();
		Get<MoveSceneButton>("ToGallery").MoveScene();
		Assert.True(Arrive("Gallery"));
		Object.FindObjectOfType<GalleryButton>().EndGalleryButton();
		Assert.True(Arrive("Main"));
		EventSystem input = Object.FindObjectOfType<EventSystem>();
		// After "Main" loads again, the wall ad disables the new scene's EventSystem and gives it
		// back a frame later.
		Get<MainModeChangeButton>("LeftTopButton").PushButton();
		Assert.False(input.enabled);
		StandIn.Frame();
		Assert.True(input.enabled);
	}

	[Fact]
	public void J41_EachSceneHasItsMusicEffectsPlayByNameAndSoundOffIsKeptOverARestart()
	{
		StartMain(() => SaveManager.Instance.SetInt("stamina", 1));
		// The menu music loops and a button plays its effect once; sound is then switched off.
		Assert.True(Sound("bgm_main").isPlaying && Sound("bgm_main").loop);
		Get<PlaySoundButton>("SettingButton").PlaySe();
		Assert.Single(Sound("01_decide_1").oneShots);
		Get<OpenPanelButton>("SettingButton").CallMakePanel();
		StandIn.Frame();
		Object.FindObjectOfType<EtcPanel>().AudioControl();
		StandIn.Frame();

		// Starting a run plays the run-start music once, not looping, and stops the menu music.
		// The result scene then brings its own music and stops the run-start one.
		Press("RightBottomBigButton");
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		Assert.True(Sound("bgm_run_start").isPlaying);
		Assert.False(Sound("bgm_run_start").loop || Sound("bgm_main").isPlaying);
		Assert.True(Arrive("FreeRun"));
		new GameObject("EventSystem", typeof(EventSystem));
		GameManager.instance.LoadScene("Result", 1f);
		Assert.True(Arrive("Result"));
		Assert.True(Sound("bgm_result").isPlaying);
		Assert.False(Sound("bgm_run_start").isPlaying);

		// A new launch with a new audio manager must read the saved sound-off setting and mute
		// both music and effects.
		Scenes.Launch(data);
		Object.Instantiate(Scenes.AudioManagerPrefab());
		Assert.Equal(new[] { 0f, 0f }, new[] { Sound("bgm_main").volume, Sound("05_jump").volume });
		Assert.Empty(StandIn.errors);
	}

	[Fact]
	public void J41_MusicFadedOutPlaysAgainAtTheSavedVolumeAndALoopingEffectLoops()
	{
		StartMain();
		// After a half-second fade stops the music, playing it again restores volume 1 instead of
		// the faded level; an effect asked to loop keeps looping.
		AudioManager.instance.Stop("bgm_main", 0.5f);
		Assert.True(StandIn.RunUntil(() => !Sound("bgm_main").isPlaying));
		AudioManager.instance.PlayBGM("bgm_main", true);
		Assert.Equal(1f, Sound("bgm_main").volume);

		AudioManager.instance.PlaySE("05_jump", true);
		Assert.True(Sound("05_jump").isPlaying && Sound("05_jump").loop);
	}

	[Fact]
	public void TheCapsuleToyEnteredFromTheMenuReturnsToTheOutfitsAndBackToTheMenu()
	{
		StartMain();
		Press("RightBottomSmallButton");
		Get<MainModeChangeButton>("RightBottomBigButton").PushButton();
		// Entering from the menu records NAGAYA_TO_MAIN. The back button still returns to the
		// outfits, but leaving them goes to the main menu.
		Assert.Equal(GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN, GameManager.instance.returnMainMode);
		Assert.True(Arrive("CapsuleToy"));
		Get<MoveSceneButton>("BackButton").MoveScene();
		Assert.True(Arrive("Main"));
		MainSceneManager main = Object.FindObjectOfType<MainSceneManager>();
		Assert.Equal(Mode.EQUIPMENT, main.nowMode);
		Assert.NotNull(Find("EquipmentUI"));
		Press("LeftTopButton");
		Assert.Equal(Mode.MAIN_MENU, main.nowMode);
		Assert.NotNull(Find("MainMenuUI"));
	}
}
