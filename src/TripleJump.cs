/*
 * Skill component for a triple jump: reports its name and description, and when an item carrying
 * it is applied, enables SKILL_TRIPLE_JUMP in the manager's NekoParam.
 */
using UnityEngine;

public class TripleJump : MonoBehaviour, InterfaceSkill {	

	private const string skillName = "トリプルジャンプ";
	private const string skillExplain = "連続で三回ジャンプできるよ";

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
        Debug.Log("ジャンプ数アップ:使用可能");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill( NSkillAndParameter.SKILL_LIST.SKILL_TRIPLE_JUMP, true );
    }//SetSkillFlagOn
    
}//class
