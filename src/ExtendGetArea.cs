/*
 * Equipment parameter that widens and heightens the pickup area in step with the item's level and
 * reports it as text. GrowParamater computes both current sizes from a key's level, GetParamString
 * refreshes them and formats one axis, and AddParamater refreshes for the equipped item and writes
 * both sizes into the manager's NekoParam.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExtendGetArea : MonoBehaviour, InterfaceParameter {

    private float extendNowWidth;           /*現在の範囲横　*/
    private float extendNowHeight;          /*現在の範囲縦　*/

    public float extendDefaultWidth;        /*初期の範囲横　*/
    public float extendDefaultHeight;       /*初期の範囲縦　*/

    public float extendWidth;       /*増える範囲倍率　横　*/
    public float extendHeight;      /*増える範囲倍率  縦　*/

    private string paramMeritName = "幸運";     //プラス効果の時のパラメータ名

    void Awake() {
    }

    //InterfaceParameter引き継ぎ-------
    public string GetParamName() {
        return paramMeritName;
    }

    //パラメータのStringを返す-------------------------
    public string GetParamString(string key = "") {

        //更新
        GrowParamater(key);
        float nowRatio;
        float defaultParam, upRate;

        // Shows the axis with the larger growth rate, width on a tie; e.g. extendWidth 2 and
        // extendHeight 3 show the height.
        if(extendWidth < extendHeight) {

            nowRatio = extendNowHeight;
            defaultParam = extendDefaultHeight;
            upRate = extendHeight;

        } else {

            nowRatio = extendNowWidth;
            defaultParam = extendDefaultWidth;
            upRate = extendWidth;

        }

        string retString = GetParamName() + "  " + nowRatio + " ％";
        // Only in the Gallery scene are the base and rate passed to AddMaxParamString to rewrite
        // the string.
        if(SceneManager.GetActiveScene().name == "Gallery") {
            retString = EquipmentDataManager.Instance.AddMaxParamString(retString, defaultParam, upRate);
        }

        return retString;
    }//GetParamString

    //ネコパラメータへのパラメータ加算-----
    public void AddParamater() {
        // An empty key makes GrowParamater use the player's equipped item.
        GrowParamater(string.Empty);
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_WIDTH, extendNowWidth);
        nekoParam.SetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_GET_AREA_HEIGHT, extendNowHeight);
    }

    //パラメーターの成長----------------------------
    public void GrowParamater( string key = "" ) {

        //引数がなければ、プレイヤーが装備しているのを見る
        if(key == string.Empty) {
            key = PlayerDataManager.Instance.equipKey;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);

        // Level 1 adds nothing; e.g. default width 100, extendWidth 10 and Count 3 give 100 + 2 ×
        // 10 = 120, while Count 0 gives one step below the default.
        float addWidth = (equipData.Count-1) * extendWidth;
        float addHeight = (equipData.Count - 1) * extendHeight;

        extendNowWidth = extendDefaultWidth + addWidth;
        extendNowHeight = extendDefaultHeight + addHeight;

    }//GrowParamater

}//class
