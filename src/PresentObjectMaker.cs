/*
 * Builds the scrolling present list under this transform. On enable it takes PresentStock's list,
 * sizes the parent to one row height per present, and stacks one row per entry downward, each with
 * its data, index and icon. Rows are destroyed on disable, and ListUpdate destroys and rebuilds
 * them after a claim, which keeps every row index aligned with PresentStock.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// プレゼント通知欄を生成するクラス
/// </summary>
public class PresentObjectMaker : MonoBehaviour
{
    /// <summary>
    /// Row count captured in SetUp, so Create depends on SetUp having run first.
    /// </summary>
    int _presentObjNum;

    /// <summary>
    /// [一括で受け取る]ボタン
    /// </summary>
    [SerializeField] Button allGetButton;

    /// <summary>
    /// (AssetBundle)プレゼントの画像
    /// </summary>
    [SerializeField]  Sprite[] spritePresent;

    /// <summary>
    /// プレゼント通知欄の元になるオブジェクト
    /// </summary>
    [SerializeField] GameObject baseObject;

    /// <summary>
    /// プレゼントリスト
    /// </summary>
    List<PresentData> list;

    /// <summary>
    /// プレゼント通知欄の大きさ
    /// </summary>
    Vector2 ObjectSize = Vector2.zero;

    void Awake()
    {
        RectTransform rect = baseObject.GetComponent<RectTransform>();
        if(rect != null)
        {
            // Row size comes from the prefab. Without a RectTransform it stays zero and every row
            // lands on the same point.
            ObjectSize = rect.sizeDelta;
        }
    }

    private void OnEnable()
    {
        SetUp();
        Create();
    }

    void OnDisable()
    {
        for (int i = transform.childCount - 1; 0 <= i; i--)
        {
            Transform child = transform.GetChild(i);
            GameObject obj = child.gameObject;
            Destroy(obj);
            obj = null;
        }
        list = null;
        allGetButton.interactable = false;
    }
    
    /// <summary>
    /// リストを取得する
    /// ここに並んでいる順にプレゼント通知枠が作られる
    /// </summary>
    public void SetUp()
    {
        // Same list object that PresentStock holds, not a copy.
        list = PresentStock.instance.GetPresentList();
        _presentObjNum = list.Count;

        if (_presentObjNum != 0)
        {
            allGetButton.interactable = true;
        }
        else
        {
            allGetButton.interactable = false;
        }

        // A 600×120 row prefab with 5 presents gives a 600×600 parent, and with no presents the
        // height is 0.
        RectTransform parentRect = transform.parent.GetComponent<RectTransform>();

        //プレゼント通知欄の大きさ×プレゼント数にリストのサイズを変更する。
        parentRect.sizeDelta = new Vector2(ObjectSize.x, ObjectSize.y * _presentObjNum);
        Transform rectBack = GetComponentInParent<RectMask2D>().transform;
        
        //RectMaskの当たり判定が衝突していても、あまったところに●☓▲□ボタンを押すことができてしまう。
        //仕様の回避として、セットアップ時にリストのローカル座標を0,0,0に戻しておく
        rectBack.GetChild(0).localPosition = Vector3.zero;
    }

    /// <summary>
    /// プレゼント通知欄をクリアする
    /// </summary>
    public void Destroy()
    {
        // Object.Destroy is deferred to the end of the frame. Detaching each row first removes it
        // from this transform before ListUpdate creates new rows in the same frame.
        for (int i = transform.childCount - 1; 0 <= i; i--)
        {
            Transform child = transform.GetChild(i);
            child.parent = null;    //上位から繋がりを外し、Update文を回避させる
            Destroy(child.gameObject);
        }
        list = null;
    }

    /// <summary>
    /// プレゼント通知欄を生成する
    /// </summary>
    void Create()
    {
        //プレゼントの数だけ生成を繰り返す
        for (int i = 0; i < _presentObjNum; i++)
        {
            GameObject obj = Instantiate(baseObject, transform.position, Quaternion.identity);

            obj.transform.SetParent(transform);

            RectTransform rect = obj.GetComponent<RectTransform>();
            //通知欄のローカル座標をセットする
            rect.localPosition = new Vector2(0, -ObjectSize.y * i);
            rect.localScale = new Vector3(1, 1, 1);

            //プレゼント通知管理クラスを取得して、プレゼントデータを入れる
            PresentObject presentObject = obj.GetComponent<PresentObject>();
            PresentData presentData = list[i];

            obj.name = "button" + i;

            //プレゼント通知欄を生成順に埋めていく
            presentObject.SetPresentData(presentData,i);
            SetObjectImage(presentObject, presentData);
        }

    }

    /// <summary>
    /// プレゼント通知欄のプレゼント画像を生成する
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="dat"></param>
    void SetObjectImage(PresentObject obj, PresentData dat)
    {
        Sprite sprite;
        // Equipment icons come from the equipment data. Every other category indexes spritePresent
        // by its enum value, so the array needs an element at each such value.
        if (dat.category == PresentData.CATEGORY.PRESENT_EQUIPMENT)
        {
            EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(dat.equipDictionaryKey);
            sprite = data.Sprite;
        }
        else
        {
            sprite = spritePresent[(int)dat.category];
        }
        obj.SetPresentimage(sprite);
    }

    /// <summary>
    /// プレゼント一覧からの受け取りなどで更新する
    /// </summary>
    public void ListUpdate()
    {
        Destroy();
        SetUp();
        Create();
    }
}
