/*
 * Buttons on the run preparation screen that turn selected items into run parameters, settle their
 * fish cost and start the free run. SetNekoParamFlag builds the cat parameters from the current
 * equipment and then enables skills for used items. GoRunGame runs it before deducting fish and
 * stamina, resetting item use and loading the FreeRun scene. RunReadyManager, found in Start,
 * holds the item-use flags and the running fish total shared with the item buttons.
 */
using UnityEngine;
using System.Collections;

public class MainButton : MonoBehaviour
{
	private RunReadyManager runReadyManager;

	//--------------------
	//初期化
	//--------------------
	private void Start()
	{
		runReadyManager = FindObjectOfType<RunReadyManager> ();
	}
		
	private bool IsItemUse(int ItemID)
	{
		bool flag = false;
		if(runReadyManager.isUse[ItemID])
		{
			flag = true;
			return flag;
		}
		return flag;
	}

	public void SetNekoParamFlag()
	{
		// Parameters come from the equipped object first, so the item loop below can only add
		// skills the equipment lacks.
		var equipmentData = EquipmentDataManager.Instance.GetNowEquipmentData();
		GameObject equipment = equipmentData.gameObject;

		EquipmentManager.instance.ConvertNekoParamEquipment (equipment);

		NekoParameter param = EquipmentManager.instance.NekoParam;
		param.RideAnim = equipmentData.Animator;
		// When the equipment has no sub animator, RideAnimSub keeps its previous value.
		if(equipmentData.AnimatorSub != null)
		{
			param.RideAnimSub = equipmentData.AnimatorSub;
		}

		// Items 0 to 5 map to skills 0 to 5 by index. A skill already valid from equipment stays
		// on whatever the item state is.
		for (int skill = 0; skill < 6; ++skill) 
		{
			if (!param.IsValidSkill ((NSkillAndParameter.SKILL_LIST)skill)) 
			{
				param.SetValidStateSkill ((NSkillAndParameter.SKILL_LIST)skill, IsItemUse (skill));
			}
		}

		// ITEM_GUTS_ONE (item 6) grants no skill. It adds one to the perfect guard parameter instead.
		if (runReadyManager.isUse [(int)ItemData.ITEM_KIND.ITEM_GUTS_ONE]) 
		{
			int defenceValue = (int)param.GetParamValue (NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD);
			param.SetParamValue (
				NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD,
				defenceValue + 1);
		}
	}

	public void TotalItemPriceInit()
	{
		runReadyManager.totalItemPrice = 0;
	}

	public void TotalItemPriceDecide()
	{
		// The total is negated so that AddFish subtracts it; e.g. a total of 30 removes 30 fish.
		FishManager.Instance.AddFish (-runReadyManager.totalItemPrice);
	}

	//--------------------
	//購入前での所持アイテムを返却
	//--------------------
	public void BackItem()
	{
		var itemButtonControlers = FindObjectsOfType<ItemButton>();	//セットしている獣用

		foreach (var button in itemButtonControlers)
		{
			button.BackItem ();	
		}
	}

	public void UpdateItemButton()
	{
		var makers = FindObjectsOfType<ItemButtonMaker>();	//買っていない奴用
		for (int i = 0; i < makers.Length; ++i) 
		{
			makers [i].UpdateButton ();				//情報をアップデート
		}
	}

	//ランゲームを開始する
	public void GoRunGame()
	{
		// This runs before the fade guard, so empty stamina shows the heart panel even during a
		// fade.
		if(StaminaManager.instance.staminaCount <= 0)
		{
			PanelManager panelManager = FindObjectOfType<PanelManager>();
			panelManager.MakeHeartEmptyPanel();

			return;
		}
			
		//フェード中だったら何もできん
		if (FadeManager.instance.isFading) {
			return;
		}
			
		Debug.Log ("フリーランに遷移します");

		SetNekoParamFlag();
		TotalItemPriceDecide();
		// The total is cleared right after the deduction so the same amount is not charged again.
		runReadyManager.totalItemPrice = 0;
		StaminaManager.instance.AddStamina (-1);

		//アイテムの使用状態を戻す
		ItemDataManager.Instance.ResetItemUseState ();

		SoundChangeManager.Instance.ChangeBGM(SoundChangeManager.BGM_KIND.RUN_START_01,false);

		//フリーランに遷移
		GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.MAIN;
		GameManager.instance.LoadScene ("FreeRun", 0.3f);
	}

	private IEnumerator PlayRunStartBGM()
	{
		yield return new WaitForSeconds (0.8f);

		SoundChangeManager.Instance.ChangeBGM(SoundChangeManager.BGM_KIND.RUN_START_01,false);
	}
}
