/*
 * Fills an info card for the equipment object in EquipDataObj, once, in Awake. Its EquipmentData
 * supplies the name and run sprite. EquipmentDataManager lookups keyed by the object's name supply
 * the parameter and skill lines. With no EquipDataObj, the texts and image are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventEquipInfoObj : MonoBehaviour {

    [SerializeField]
    GameObject EquipDataObj;

    [SerializeField]
    Text EquipNameText;

    [SerializeField]
    Image EquipImage;

    [SerializeField]
    Text EquipParamText;

    private void Awake()
    {
        string ObjectName = EquipDataObj != null ? EquipDataObj.name : string.Empty;

        if (EquipDataObj != null)
        {
            EquipmentData data = EquipDataObj.GetComponent<EquipmentData>();
            Component[] paramComArray = EquipmentDataManager.Instance.GetEquipmentParamater(ObjectName);
            Component[] skillComArray = EquipmentDataManager.Instance.GetEquipmentSkill(ObjectName);

            EquipNameText.text = data.EquipName;
            EquipImage.sprite = data.RunSprite;

            EquipParamText.text = string.Empty;

            // foreach casts each Component to the interface, so every element must implement it.
            // Parameters come first, then skills, each as one CRLF-terminated line: two parameters
            // and one skill give three lines.
            foreach (InterfaceParameter paramCom in paramComArray)
            {
                EquipParamText.text += "能力： " + paramCom.GetParamName();
                EquipParamText.text += "\r\n";
            }

            foreach (InterfaceSkill skillCom in skillComArray)
            {
                EquipParamText.text += "能力： " + skillCom.GetSkillName();
                EquipParamText.text += "\r\n";
            }


        }

        
    }


}
