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

        EquipNameText.text = data.EquipName;
        EquipImage.sprite = data.RunSprite;

        // パラメーター（この装備のレベルでの値）とスキルの行
        EquipmentDataManager.Instance.GetEquipSkillText(equipKey, EquipParamText);
    }
}
