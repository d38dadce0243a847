/*
 * Skill component for a stronger jump: reports its name and description, and when an item carrying
 * it is applied, enables SKILL_EXTEND_JUMP_POWER in the manager's NekoParam.
 */
using UnityEngine;

public class JumpPowerUp : MonoBehaviour, InterfaceSkill {

	private const string skillName = "ジャンプ力アップ";
	private const string skillExplain = "いつもより高くジャンプできるよ";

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
        Debug.Log("ジャンプ力アップ:使用可能");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetValidStateSkill( NSkillAndParameter.SKILL_LIST.SKILL_EXTEND_JUMP_POWER, true );
    }//SetSkillFlagOn

}//class
