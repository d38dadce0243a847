/*
 * Equipment parameter that grants a number of perfect guards based on the item's level.
 * GrowParamater computes the count, GetParamString shows it, and AddParamater writes the equipped
 * item's count into NekoParam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PerfectGuts : MonoBehaviour, InterfaceParameter {

    private int nowGuts;               /*現在の防御値　*/
    public float GutsDefaultCount;                /*初期の防御値　*/
    public float AddGutsCount;                 /*修正値　*/

    private string paramName = "ガード";     //パラメータ名

    void Awake() {
    }

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {
        return paramName;
    }

    //パラメータのStringを返す-------------------------
    public string GetParamString(string key = "") {

        //更新
        GrowParamater(key);

        string retString = GetParamName() + "  " + nowGuts + " 回";
        // Unlike the other parameters, the max text is added in every scene, not only in Gallery.
        retString = EquipmentDataManager.Instance.AddParfectGutsMaxParamString(retString, GutsDefaultCount, AddGutsCount);

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater() {
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PERFECT_GUARD, nowGuts);
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

        float addValue = (equipData.Count-1) * AddGutsCount;
        // Values are held scaled by 100 and truncated: default 100, step 50 and Count 4 give (100
        // + 150) / 100 = 2.5, stored as 2.
        nowGuts = (int)( ( GutsDefaultCount + addValue ) / 100f );

    }//GrowParamater

}//class
