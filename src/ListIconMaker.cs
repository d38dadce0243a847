/*
 * Builds a row of page-indicator icons, one per page of a list, and paints the current page black
 * and the rest white. SetUp works out the page count from the list type, plus an offset that
 * centres the row, and Create then spawns the icons as children. The scroll checks move the
 * current page within range and repaint the icons, and Destroy removes them, so SetUp must run
 * before Create or any other call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ListIconMaker : MonoBehaviour {

    //アイコンのスプライト
    [SerializeField]
    private Sprite iconSpriteWhite;

    [SerializeField]
    private Sprite iconSpriteBlack;

    [SerializeField]
    private TYPE type;

    /// <summary>
    /// Items per page; every page count divides by it, so zero would throw.
    /// </summary>
    [SerializeField]
    int _drawNumGroup = 6;//１グループの表示数
    public int DrawNumGroup
    {
        get
        {
            return _drawNumGroup;
        }
    }

    /// <summary>
    /// Number of pages and icons. UpdateSprite and Destroy treat the first imageNum children as
    /// these icons.
    /// </summary>
    int imageNum = 0;//アイコンの表示枚数
    //何枚目のページを表示しているか
    int _nowGroupNum = 0;
    public int nowGroupNum
    {
        get
        {
            return _nowGroupNum;
        }
        set
        {
            _nowGroupNum = value;
        }
    }

    //スクロールリスト関連
    List<EquipmentData> listEquip;//装備品リスト
    float offsetX;
    public float betweenX = 10;

    [SerializeField]
    private int sizeWidth = 20;
    [SerializeField]
    private int sizeHeight = 20;

    public void Initialize()
    {
        SetUp();
        Create();
    }

    //Start関数の代わり、準備して
    public void SetUp()
    {

        if (type == TYPE.TYPE_EQUIP)
        {
            //装備品数をもとめ
            List<EquipmentData> equipList = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);

            // Adding one and then rounding up gives, with 6 per page: 11 items → 12 → 2 pages, and
            // 12 items → 13 → 2 remainder 1 → 3 pages.
            int equipCount = equipList.Count + 1;
            imageNum = equipCount / _drawNumGroup;

            if (0 < equipCount % _drawNumGroup)
            {
                imageNum++;
            }
        }

        if (type == TYPE.TYPE_NEKO)
        {
            // Neko and gallery lists use floor plus one, so an exact multiple still gets an extra
            // page: 12 with 6 per page gives 3.
            imageNum = ((int)NekoData.NekoId.ID_MAX / _drawNumGroup) + 1;
        }

        if(type == TYPE.TYPE_GALLERY_EQUIP)
        {
            List<EquipmentData> galleryList = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
			imageNum = (galleryList.Count / _drawNumGroup) + 1;
        }

        // Centres the row: 4 icons give offset 1.5 and positions −1.5, −0.5, 0.5 and 1.5 times
        // betweenX; 3 icons give offset 1 (3/2 in integers) and positions −1, 0 and 1.
        if ( imageNum % 2 == 0)
        {
            offsetX = (imageNum / 2) - 0.5f;
        }
        else
        {
            offsetX = imageNum / 2;
        }

    }

    void Create()
    {

        for (int i = 0; i < imageNum; i++)
        {
            GameObject iconObject = new GameObject("ListIcon(" + i + ")");
            Image image = iconObject.AddComponent<Image>();

            iconObject.transform.SetParent(this.transform);

            RectTransform rt = iconObject.GetComponent<RectTransform>();
            // Because i is always below imageNum, i % imageNum is just i.
            rt.localPosition = new Vector2(betweenX * (i % imageNum - offsetX), 0);

            rt.localScale = new Vector3(1f, 1f, 1f);
            rt.sizeDelta = new Vector2(sizeWidth, sizeHeight);

            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }

        }

    }


    /// <summary>
    /// Destroy is deferred, so the child indexes stay stable while this loop runs.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < imageNum; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }


    /// <summary>
    /// Advances only if another page exists: on page index 1 of 3 it moves to 2 and repaints. On
    /// the last page it returns false and changes nothing.
    /// </summary>
    public bool CheckCanScrollNext()
    {
        if (_nowGroupNum + 1 < imageNum)
        {
            _nowGroupNum++;
            //見た目を変える
            UpdateSprite();
            return true;
        }

        return false;
    }

    public bool CheckCanScrollBack()
    {

        // Steps back only when the current page is above 0; on page 0 it returns false and changes
        // nothing.
        if (0 <= _nowGroupNum - 1)
        {
            _nowGroupNum--;
            //見た目を変える
            UpdateSprite();
            return true;
        }

        return false;
    }


    /// <summary>
    /// Repaints by child index, so extra children added before the icons would be painted instead
    /// of them.
    /// </summary>
    private void UpdateSprite()
    {
        for (int i = 0; i < imageNum; i++)
        {
            Transform child = transform.GetChild(i);
            Image imageComponent = child.GetComponent<Image>();
            if (i == _nowGroupNum)
            {
                imageComponent.sprite = iconSpriteBlack;
            }
            else
            {
                imageComponent.sprite = iconSpriteWhite;
            }
        }
    }

    public enum TYPE
    {
        TYPE_NEKO,
        TYPE_EQUIP,
        TYPE_GALLERY_EQUIP
    }

}
