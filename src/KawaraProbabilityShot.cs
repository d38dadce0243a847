/*
 * Equipment parameter for the kawaraban probability that grows in step with the item's level.
 * GrowParamater sets nowRatio from a key's level, GetParamString refreshes and formats it, and
 * AddParamater refreshes for the equipped item and writes it into the manager's NekoParam.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KawaraProbabilityShot : MonoBehaviour, InterfaceParameter {

    private float nowRatio;         /** 現在ステータス**/
    public float rateUpDefaultShot;   /** 既定ステータス**/
    public float rateUpShot;          /** デフォメ加算　既定の何倍増えるか　**/

    private string paramMeritName = "かわらばん減少";     //プラス効果の時のパラメータ名
    private string paramDemeritName = "かわらばん増加";   //マイナス効果の時のパラメータ名

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {

        // Negative values switch to the increase label; the choice reflects the last GrowParamater
        // call.
        if(nowRatio < 0.0f) {
            return paramDemeritName;
        }
        return paramMeritName;
    }

    //パラメータのStringを返す-------------------------
    public string GetParamString(string key = "") {

        //更新
        GrowParamater( key );
        // Shown as a whole-number magnitude, with the sign carried by the label: -12.7 becomes 12.
        int roundRatio = (int)Math.Abs(nowRatio);

        string retString = GetParamName() + "  " + roundRatio.ToString() + " ％";
        if(SceneManager.GetActiveScene().name == "Gallery") {
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, rateUpDefaultShot, rateUpShot);
        }
            return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater(){
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue( NSkillAndParameter.PARAMETER_LIST.PARAM_KAWARA_PROBABILITY_SHOT, nowRatio );
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        // Level 1 uses the default unchanged; e.g. default -10, step -5 and Count 3 give -20.
        float add = (equipData.Count-1) * rateUpShot;
        nowRatio = rateUpDefaultShot + add;

    }//GrowParamater

}//class
