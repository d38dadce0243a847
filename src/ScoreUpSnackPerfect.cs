/*
 * Equipment parameter for the group bonus in percent, scaled by the item's level. GrowParamater
 * computes it for a key, GetParamString refreshes it and picks the plus or minus label, adding the
 * max text in the Gallery scene, and AddParamater writes the equipped item's value into NekoParam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreUpSnackPerfect : MonoBehaviour, InterfaceParameter {

    private float nowBonus;               /*現在のボーナス値　*/
    public float scoreUpDefaultSnackPerfect;                /*初期のボーナス値　*/
    public float scoreUpSnackPerfect;                 /*ボーナス加算値　*/

    private string paramMeritName = "グループボーナス+";
    private string paramDemeritName = "グループボーナス-";

    void Awake() {
    }

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {
        // 100 is the neutral point; e.g. 80 gets the minus label, while 100 and above get the plus
        // label.
        if(nowBonus < 100.0f) {
            return paramDemeritName;
        }
        return paramMeritName;
    }

    //パラメータのStringを返す-------------------------
    public string GetParamString(string key = "") {

        //更新
        GrowParamater(key);

        string retString = GetParamName() + "  " + nowBonus.ToString() + " ％";
        if(SceneManager.GetActiveScene().name == "Gallery") {
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, scoreUpDefaultSnackPerfect, scoreUpSnackPerfect);
        }

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater() {
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_EX_PERFECT_BONUS, nowBonus);
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

        // E.g. default 100, step 20 and Count 3 give 140, while Count 1 keeps the default.
        float addValue = (equipData.Count-1) * scoreUpSnackPerfect;
        nowBonus = scoreUpDefaultSnackPerfect + addValue;

    }//GrowParamater

}//class
