/*
 * Equipment parameter for the guard probability in percent, rising in step with the item's level.
 * GrowParamater computes it for a key, GetParamString refreshes and formats it, adding the max
 * text in the Gallery scene, and AddParamater writes the equipped item's value into NekoParam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProbabilityGuts : MonoBehaviour, InterfaceParameter {

    private float nowProbability;
    public float GutsDefaultProbability;
    public float AddGutsProbability;

    private string paramName = "ガード（確率）";     //パラメータ名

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

        string retString = GetParamName() + "  " + nowProbability.ToString() + " ％";
        if(SceneManager.GetActiveScene().name == "Gallery") {
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, GutsDefaultProbability, AddGutsProbability);
        }

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater() {
        // An empty key selects the player's equipped item.
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_PROBABILITY_GUARD, nowProbability);
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

        // E.g. default 10, step 5 and Count 4 give 25 %, and Count 0 gives 5 %.
        float add = (equipData.Count-1) * AddGutsProbability;
        nowProbability = GutsDefaultProbability + add;

    }//GrowParamater

}//class
