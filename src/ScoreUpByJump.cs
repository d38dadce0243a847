/*
 * Equipment parameter that sets the jump bonus limit from the item's level and also turns on the
 * score-up-by-jump skill. GrowParamater computes the limit for a key, GetParamString refreshes and
 * formats it with the Gallery max text, and AddParamater writes the equipped item's limit and
 * enables the skill flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreUpByJump : MonoBehaviour, InterfaceParameter {

    private float nowLimitBonus;         /** 現在ステータス**/
    public float defaultLimitBonus;   /** 既定ステータス**/
    public float limitBonus;          /** デフォメ加算　既定の何倍増えるか　**/

    private string paramMeritName = "ジャンプボーナス";     //プラス効果の時のパラメータ名

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {        
        return paramMeritName;
    }

    //パラメータのStringを返す-------------------------
    public string GetParamString(string key = "") {

        //更新
        GrowParamater(key);

        string retString = GetParamName() + "  " + nowLimitBonus.ToString() + " ％";
        if(SceneManager.GetActiveScene().name == "Gallery") {
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, defaultLimitBonus, limitBonus);
        }

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater(){
        GrowParamater(string.Empty);
        Debug.Log("ジャンプ数アップ:使用可能");
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue( NSkillAndParameter.PARAMETER_LIST.PARAM_JUMP_BONUS_LIMIT, nowLimitBonus );
        // Since this runs in CustomNekoParameter, the skill is enabled during the parameter pass,
        // before any InterfaceSkill component is processed.
        nekoParam.SetValidStateSkill( NSkillAndParameter.SKILL_LIST.SKILL_SCORE_UP_BY_JUMP, true );
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        // Level 1 gives the default; default 50, step 5 and Count 3 give 60.
        float addLimit = (equipData.Count-1) * limitBonus;
        nowLimitBonus = defaultLimitBonus + addLimit;

    }//GrowParamater

}//class
