/*
 * Equipment parameter for the score bonus on clearing, in percent, scaled by the item's level.
 * GrowParamater computes it for a key, GetParamString refreshes it and labels it as up or down,
 * adding the max text in the Gallery scene, and AddParamater writes the equipped item's value into
 * NekoParam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreUpClear : MonoBehaviour, InterfaceParameter {

    private float nowBonus;               /*現在のボーナス値　*/
    public float scoreUpDefaultClear;                /*初期のボーナス値　*/
    public float scoreUpClear;                 /*ボーナス加算値　*/

    private string paramMeritName = "スコアアップ";     //プラス効果の時のパラメータ名
    private string paramDemeritName = "スコアダウン";   //マイナス効果の時のパラメータ名

    void Awake() {
    }

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {
        // 100 is the neutral point; e.g. 90 reads as score down, while 100 and above read as up.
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
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, scoreUpDefaultClear, scoreUpClear);
        }

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater() {
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_SCORE_UP, nowBonus);
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

        // E.g. default 100, step 5 and Count 5 give 120, while Count 1 keeps the default.
        float addValue = (equipData.Count-1) * scoreUpClear;
        nowBonus = scoreUpDefaultClear + addValue;

    }//GrowParamater

}//class
