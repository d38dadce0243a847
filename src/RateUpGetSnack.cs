/*
 * Equipment parameter for the fish pickup rate in percent, scaled by the item's level.
 * GrowParamater computes it for a key, GetParamString refreshes it and labels it as up or down,
 * adding the max text in the Gallery scene, and AddParamater writes the equipped item's value into
 * NekoParam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUpGetSnack :MonoBehaviour, InterfaceParameter {

    private float nowSnackRatio;         /** 現在ステータス**/
    public float rateUpDefaultGetSnack;   /** 既定ステータス**/
    public float rateUpGetSnack;          /** デフォメ加算　既定の何倍増えるか　**/

    private string paramMeritName = "おさかな獲得アップ";     //プラス効果の時のパラメータ名
    private string paramDemeritName = "おさかな獲得ダウン";   //マイナス効果の時のパラメータ名

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {

        // 100 is the neutral point: 95 reads as down, while 100 and above read as up.
        if(nowSnackRatio < 100.0f) {
            return paramDemeritName;
        }
        return paramMeritName;
    }

    //パラメータのStringを返す-------------------------
    public string GetParamString(string key = "") {

        //更新
        GrowParamater( key );

        string retString = GetParamName() + "  " + nowSnackRatio.ToString() + "  ％";
        if(SceneManager.GetActiveScene().name == "Gallery") {
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, rateUpDefaultGetSnack, rateUpGetSnack);
        }

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater(){
        // An empty key selects the player's equipped item.
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue( NSkillAndParameter.PARAMETER_LIST.PARAM_FISH_UP, nowSnackRatio );
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        // E.g. default 100, step 10 and Count 3 give 120.
        float add = (equipData.Count-1) * rateUpGetSnack;
        nowSnackRatio = rateUpDefaultGetSnack + add;

    }//GrowParamater

}//class
