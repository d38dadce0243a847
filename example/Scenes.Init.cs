using UnityEngine;

/// <summary>
/// The "Init" scene: the lasting data managers with their inspector data (cats, outfits, items,
/// daily missions) and the start-up that sets them up.
/// </summary>
public static partial class Scenes
{
	public static readonly string[] NekoKeys = { "tama", "miko", "lucy", "tora", "mona" };

	/// <summary>Builds "Init" as its scene holds it; the data managers outlive it.</summary>
	public static InitSceneManager Init()
	{
		new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
		new GameObject("PlayerDataManager", typeof(PlayerDataManager));
		GameObject[] cats = new GameObject[NekoKeys.Length];
		for (int i = 0; i < cats.Length; i++)
		{
			cats[i] = StandIn.Prefab("Neko" + i);
			AddTo<NekoData>(cats[i], "_name", NekoKeys[i], "id", (NekoData.NekoId)i, "mewSoundFile", "05_jump", "nekoGalleryProfileSprite", Art(NekoKeys[i] + "Profile"));
		}
		Add<NekoDataManager>(new GameObject("NekoDataManager"), "NekoDataObj", cats);
		Add<EquipmentDataManager>(new GameObject("EquipmentDataManager"), "EquipDataObj", Outfits(), "maxPossessionNum", new[] { 5, 4, 3, 2 });
		Add<ItemDataManager>(new GameObject("ItemDataManager"), "ItemDataObj", Items());
		GameObject missions = new GameObject("DailyMissionManager");
		missions.SetActive(false);
		AddTo<DailyMissionFactory>(missions, "missionData", Missions());
		AddTo<DailyMissionManager>(missions, "missionCount", 3);
		missions.SetActive(true);
		EquipmentManagerObject();
		return new GameObject("InitSceneManager").AddComponent<InitSceneManager>();
	}

	/// <summary>Adds a component to a prefab or an inactive object, with its inspector values.</summary>
	public static T AddTo<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) StandIn.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	/// <summary>Each cat's first outfit ("tama000" ...) and a second one of the first cat with a parameter and a skill.</summary>
	static GameObject[] Outfits()
	{
		GameObject[] outfits = new GameObject[NekoKeys.Length + 1];
		for (int i = 0; i < NekoKeys.Length; i++) outfits[i] = Outfit(NekoKeys[i] + "000", (NekoData.NekoId)i, "000", NEquipment.RARITY.RARITY_ONE);
		outfits[NekoKeys.Length] = Outfit("tama001", NekoData.NekoId.ID_TAMANOJOU, "001", NEquipment.RARITY.RARITY_TWO);
		outfits[NekoKeys.Length].AddComponent<RateUpGetSnack>();
		outfits[NekoKeys.Length].AddComponent<Glide>();
		return outfits;
	}

	static GameObject Outfit(string key, NekoData.NekoId id, string localKey, NEquipment.RARITY rarity)
	{
		GameObject outfit = StandIn.Prefab(key);
		AddTo<EquipmentData>(outfit, "equipName", key, "id", id, "localKey", localKey, "rarity", rarity, "sprite", Art(key), "choiceSprite", Art(key + "Choice"), "runSprite", Art(key + "Run"));
		return outfit;
	}

	static GameObject[] Items()
	{
		ItemData.ITEM_KIND[] kinds = { ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER, ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP,
			ItemData.ITEM_KIND.ITEM_GLIDE_ACTION_ON, ItemData.ITEM_KIND.ITEM_UNDER_DASH_ACTION_ON, ItemData.ITEM_KIND.ITEM_DRAW_COLLIDER_UP,
			ItemData.ITEM_KIND.ITEM_NONE_OVERLAP, ItemData.ITEM_KIND.ITEM_GUTS_ONE };
		GameObject[] items = new GameObject[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			items[i] = StandIn.Prefab(kinds[i].ToString());
			AddTo<ItemData>(items[i], "kind", kinds[i], "key", "item" + i, "price", 100 * (i + 1));
		}
		return items;
	}

	/// <summary>A pool of five missions, more than the three drawn a day.</summary>
	static DailyMissionData[] Missions()
	{
		DailyMission.REQUIRE_CATEGORY[] categories = { DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE, DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH,
			DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE, DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH, DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE };
		DailyMissionData[] pool = new DailyMissionData[categories.Length];
		for (int i = 0; i < pool.Length; i++)
		{
			pool[i] = new DailyMissionData();
			StandIn.Set(pool[i], "_requireCategory", categories[i]);
			StandIn.Set(pool[i], "_requireEasy", 10);
			StandIn.Set(pool[i], "_requireNormal", 100);
			StandIn.Set(pool[i], "_requireDifficult", 1000);
			StandIn.Set(pool[i], "_rewardNum", 50 * (i + 1));
			pool[i].requireSprite = Arts("require" + i + "_", 3);
		}
		return pool;
	}
}
