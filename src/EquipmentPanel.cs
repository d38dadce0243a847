/*
 * Panel for the equipment screen. On enable it sets up the equip button maker, reloads
 * EquipmentManager and looks up the EquipmentData for the player's equipKey. On disable it
 * destroys those buttons and any text object built by CreateTextObject. CreateTextObject puts a
 * "Text" holder under this panel with a copy of textObjectFormat inside it, and DestroyTextObject
 * removes both.
 */
using UnityEngine;

public class EquipmentPanel : MonoBehaviour {

    [SerializeField]
    private GameObject equipButtonMaker;

    private GameObject nowTextObj;
    private GameObject afterTextObj;

    [SerializeField]
    private GameObject textObjectFormat;

    [SerializeField]
    private Vector3 nowTextPosition = new Vector3(0, 0, 0);

    [SerializeField]
    private Vector3 afterTextPosition = new Vector3(0, 0, 0);

    public GameObject nowEquipmentObject;

    private void Awake()
    {
        
    }
	
    void OnEnable()
    {
        equipButtonMaker.GetComponent<EquipButtonMaker>().SetUp();
        EquipmentManager.instance.ReloadManager();

        string equipKey = PlayerDataManager.Instance.equipKey;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(equipKey);
        
    }

    void CreateTextObject()
    {
        GameObject expObj = new GameObject("Text");
        expObj.transform.position = new Vector3(0, 0, 0);
        // The holder gets this panel's world (lossy) scale before it is parented. Assigning
        // transform.parent keeps world scale, so the holder ends up matching the panel in world
        // space. For example, a panel at world scale (2,2,2) leaves the holder at local scale
        // about (1,1,1).
        expObj.transform.localScale = new Vector3(1 * transform.lossyScale.x, 1 * transform.lossyScale.y, 1 * transform.lossyScale.z);

        nowTextObj = Instantiate(textObjectFormat);
        nowTextObj.name = "NowEquipText";

        expObj.transform.parent = transform;
        nowTextObj.transform.parent = expObj.transform;

        nowTextObj.transform.localPosition = nowTextPosition;
        // Set after parenting, so the text copy takes the holder's scale relative to this panel.
        nowTextObj.transform.localScale = expObj.transform.localScale;
    }

    void OnDisable()
    {
        equipButtonMaker.GetComponent<EquipButtonMaker>().Destroy();
        DestroyTextObject();
    }

    void DestroyTextObject()
    {
        // The holder is found only through nowTextObj's parent. If nowTextObj is null, no holder
        // is destroyed.
        Transform parent = null;

        if (nowTextObj != null)
        {
            parent = nowTextObj.transform.parent;
            Destroy(nowTextObj);
        }
        
        

        if (parent != null)
        {
            Destroy(parent.gameObject);
        }
    }
}
