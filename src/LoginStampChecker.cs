/*
 * Fills a login stamp card whose slots are this object's direct children, paired by index with the
 * present list. SetUp shows days before today as stamped, shows today's slot unstamped with a
 * stamp effect spawned on it and the caption set, and leaves later days unstamped. LoginBonusMain
 * reads and flips isPushLoginStamp to time its own steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginStampChecker : MonoBehaviour
{

    [SerializeField]
    private Sprite[] SpriteGet;

    [SerializeField]
    private GameObject StampButtonObj;

    [SerializeField]
    private Text textGet;

    private GameObject[] StampBaseObj;

    private int maxObj;

    [SerializeField]
    public bool isPushLoginStamp;

    void Awake()
    {
        // Slots are collected in Awake, which runs before LoginBonusMain's Start calls SetUp.
        maxObj = transform.childCount;
        StampBaseObj = new GameObject[maxObj];

        for (int i = 0; i < maxObj; i++)
        {
            StampBaseObj[i] = transform.GetChild(i).gameObject;
        }
    }

    // Use this for initialization
    public void SetUp(int countLogin, PresentData[] dats)
    {

        // i lives outside the loop, so afterwards it equals countLogin − 1, today's slot:
        // countLogin 3 stamps slots 0 and 1 and makes slot 2 current. countLogin must be at least
        // 1 and no more than the number of slots.
        int i = 0;

        //すでに押した要素
        for (i = 0; i < countLogin - 1; i++)
        {
            ProcessStampAlready(StampBaseObj[i], dats[i]);
        }

        //今回押す要素
        ProcessStampNow(StampBaseObj[i], dats[i]);

        // When today is the last slot, there are no future slots left to fill.
        if (countLogin >= maxObj)
        {
            return;
        }

        //これから押す要素
        for (i = countLogin; i < maxObj; i++)
        {
            ProcessStampYet(StampBaseObj[i], dats[i]);
        }

    }

    void ProcessStampAlready(GameObject obj, PresentData dat)
    {
        Transform Item = obj.transform.FindChild("ItemImage");
        Transform Stamp = obj.transform.FindChild("StampImage");

        SetItemImage(Item, dat);
        SetStampActive(Stamp, true);
    }

    void ProcessStampNow(GameObject obj, PresentData dat)
    {

        string currentGet = dat.GetPresentCategoryText();
        int currentNum = dat.presentNum;

        textGet.text = "今日は「" + currentGet + "」をゲット!";



        Transform Item = obj.transform.FindChild("ItemImage");
        Transform Stamp = obj.transform.FindChild("StampImage");

        SetItemImage(Item, dat);
        SetStampActive(Stamp, false);

        //スタンプエフェクトを生成する！
        GameObject StampObj = Instantiate(StampButtonObj, obj.transform.position, Quaternion.identity);//最初に持たせるなど先に仕込んだ方がいいかも
        StampObj.transform.parent = obj.transform.parent;
        StampObj.transform.localScale = new Vector3(1, 1, 1);

    }

    void ProcessStampYet(GameObject obj, PresentData dat)
    {
        Transform Item = obj.transform.FindChild("ItemImage");
        Transform Stamp = obj.transform.FindChild("StampImage");

        SetItemImage(Item, dat);
        SetStampActive(Stamp, false);
    }

    void SetItemImage(Transform item, PresentData dat)
    {
        //ここで画像設定などを行う
        Image imagePresent = item.GetComponent<Image>();


        // Equipment presents show the equipment's own sprite. Other presents index SpriteGet by
        // their category's integer value, so SpriteGet must follow the CATEGORY order.
        if (dat.category == PresentData.CATEGORY.PRESENT_EQUIPMENT)
        {
            EquipmentData equipmentData = EquipmentDataManager.Instance.GetEquipmentData(dat.equipDictionaryKey);

            imagePresent.sprite = equipmentData.Sprite;
        }
        else
        {
            imagePresent.sprite = SpriteGet[(int)dat.category];
        }
        // Passes presentNum to the PresentAmountRender under the item image so the amount is
        // drawn.
        item.GetComponentInChildren<PresentAmountRender>().CreateEffect(dat.presentNum);

    }

    void SetStampActive(Transform Stamp, bool isActive)
    {
        Stamp.gameObject.SetActive(isActive);
    }

}
