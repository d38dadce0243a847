/*
 * Skill component for a dive: reports its name and description, and when an item carrying it is
 * applied, enables SKILL_UNDER_DASH in the manager's NekoParam.
 */
using UnityEngine;

public class UnderDash : MonoBehaviour, InterfaceSkill {

	private const string skillName = "急降下";
	private const string skillExplain = "ジャンプ後下フリックで急降下するよ";

	void Awake(){
	}

    //InterfaceSkill引き継ぎ--------------
    public string GetSkillName() {
		return skillName;
	}

	public string GetSkillExplain() {
		return skillExplain;
	}

    public void SetSkillFlagOn() {
        Debug.Log("急降下:使用可能");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill( NSkillAndParameter.SKILL_LIST.SKILL_UNDER_DASH, true );
    }//SetSkillFlagOn
    
}//class
