/*
 * Shows the equipment selected in PlayerDataManager: its name, its Count as the current level, the
 * maximum level from EquipmentDataManager, and one line per parameter and skill. PanelUpdate runs
 * on enable and can be called again to refresh. SetEquipText accepts any equipment key.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoEquipmentDataPanel : MonoBehaviour {


    [SerializeField]
    private Text equipNameText;

    [SerializeField]
    private Text nowLevelText;

    [SerializeField]
    private Text maxLevelText;

    [SerializeField]
    private Text skillText;


    void OnEnable()
    {
        PanelUpdate();
    }

    

    public void SetEquipText(string key)
    {
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(key);
        Component[] paramComArray = EquipmentDataManager.Instance.GetEquipmentParamater(key);
        Component[] skillComArray = EquipmentDataManager.Instance.GetEquipmentSkill(key);


        // 説明文の変更
        Text equipText = skillText;
        // Cleared first, so each refresh rebuilds the list instead of appending to the old text.
        equipText.text = string.Empty;

        foreach (InterfaceParameter paramCom in paramComArray)
        {
            // Parameters are written through GetParamString with an empty argument, while skills
            // below use GetSkillName. Each line ends in CRLF.
            equipText.text += "能力： " + paramCom.GetParamString(string.Empty);
            equipText.text += "\r\n";
        }

        foreach (InterfaceSkill skillCom in skillComArray)
        {
            equipText.text += "能力： " + skillCom.GetSkillName();
            equipText.text += "\r\n";
        }

    }



    public void PanelUpdate()
    {
        string equipKey = PlayerDataManager.Instance.equipKey;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(equipKey);

        equipNameText.text = data.EquipName;
        // Count is shown as the current level beside "/  " and the maximum, for example "3" and "/
        // 10".
        nowLevelText.text = string.Empty + data.Count;
        maxLevelText.text = "/  " + EquipmentDataManager.Instance.GetEquipmentMaxLevel(data);
        SetEquipText(equipKey);
        
    }

}
