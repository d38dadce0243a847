using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装備ボタンを押した時に、その装備の名前・画像・能力を表示するパネル
/// </summary>
public class DetailPanel : MonoBehaviour {

    [SerializeField]
    Text EquipNameText;

    [SerializeField]
    Image EquipImage;

    [SerializeField]
    Text EquipParamText;

    /// <summary>
    /// パラメーターの行が先、スキルの行が後。毎回空から作り直す
    /// </summary>
    public void DetailUpdate(EquipmentData data, string equipKey)
    {
        if (data == null) return;

        Component[] paramComArray = EquipmentDataManager.Instance.GetEquipmentParamater(equipKey);
        Component[] skillComArray = EquipmentDataManager.Instance.GetEquipmentSkill(equipKey);

        EquipNameText.text = data.EquipName;
        EquipImage.sprite = data.RunSprite;

        EquipParamText.text = string.Empty;

        // キーを渡して、この装備のレベルでの値を表示する
        foreach (InterfaceParameter paramCom in paramComArray)
        {
            EquipParamText.text += "能力： " + paramCom.GetParamString(equipKey);
            EquipParamText.text += "\r\n";
        }

        foreach (InterfaceSkill skillCom in skillComArray)
        {
            EquipParamText.text += "能力： " + skillCom.GetSkillName();
            EquipParamText.text += "\r\n";
        }
    }
}
