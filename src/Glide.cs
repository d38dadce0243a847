/*
 * Skill component for gliding: reports its name and description, and when an item carrying it is
 * applied, enables SKILL_GLIDE in the manager's NekoParam.
 */
using UnityEngine;

public class Glide : MonoBehaviour, InterfaceSkill {

	private const string skillName = "滑空";
	private const string skillExplain = "ジャンプ後、上フリックで滑空するよ";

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
        Debug.Log("グライド:使用可能");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill( NSkillAndParameter.SKILL_LIST.SKILL_GLIDE, true );
    }//SetSkillFlagOn
    
}//class
