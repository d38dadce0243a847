/*
 * One row of the present list. PresentObjectMaker fills the row with a PresentData and its list
 * position, and the row shows category, reason, date and an icon. GivePresent first credits the
 * reward to the manager that matches the category. It then removes the entry from PresentStock by
 * index and has PresentObjectMaker rebuild every row, which renumbers the remaining rows to match
 * the shortened list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// プレゼント通知画面の枠を管理するクラス
/// </summary>
public class PresentObject : MonoBehaviour
{
    /// <summary>
    /// プレゼントデータクラスの参照
    /// </summary>
    PresentData _dat;
    /// <summary>
    /// プレゼントデータクラス
    /// 閲覧用
    /// </summary>
    public PresentData dat { get { return _dat; } }

    /// <summary>
    /// Position in PresentStock's list when this row was built, used only for removal.
    /// </summary>
    int presentIndex;

    /// <summary>
    /// 枠全体の画像
    /// </summary>
    [SerializeField] Image baseImage;

    /// <summary>
    /// 通知の画像
    /// </summary>
    [SerializeField] Image itemImage;
    
    /// <summary>
    /// /プレゼントの種類
    /// </summary>
    [SerializeField] Text textMain;

    /// <summary>
    /// プレゼントの理由
    /// </summary>
    [SerializeField] Text textExplain;

    /// <summary>
    /// 日付
    /// </summary>
    [SerializeField] Text textDate;

    /// <summary>
    /// index must be the index of srcDat in PresentStock's list at the time the rows are built,
    /// because claiming removes by index rather than by data.
    /// </summary>
    public void SetPresentData(PresentData srcDat,int index)
    {
        _dat = srcDat;
        presentIndex = index;

        // Texts come from the data's own formatting methods, and the Set methods below can
        // overwrite them afterwards.
        textMain.text = dat.GetPresentCategoryText();
        textExplain.text = dat.GetPresentReasonText();
        textDate.text = dat.GetPresentDateText();
    }

    /// <summary>
    /// 土台の画像をセットする
    /// </summary>
    /// <param name="src"></param>
    public void SetBaseImage(Sprite src)
    {
        baseImage.sprite = src;
    }

    /// <summary>
    /// プレゼント(アイテム)の画像をセットする
    /// </summary>
    /// <param name="src"></param>
    public void SetPresentimage(Sprite src)
    {
        itemImage.sprite = src;
    }

    /// <summary>
    /// プレゼントの画像を返す
    /// </summary>
    /// <returns></returns>
    public Sprite GetPresentimage()
    {
        return itemImage.sprite;
    }

    public void SetTextMain(String str)
    {
        textMain.text = str;
    }

    public void SetTextExplain(String str)
    {
        textExplain.text = str;
    }

    public void SetTextDate(String str)
    {
        textDate.text = str;
    }

    public void GivePresent()
    {
        // The reward is applied while dat is still valid. Removal comes second because the rebuild
        // it triggers destroys this row.
        ReflectPresent();
        DestroyPresent();
    }
    /// <summary>
    /// 中のプレゼントを反映させる
    /// </summary>
    public void ReflectPresent()
    {
        // presentNum is passed unchanged as the amount, so a PRESENT_FISH entry with presentNum 10
        // adds 10 fish.
        int amount = dat.presentNum;
        // A category with no case here, such as PRESENT_NO_CATEGORY, credits nothing, yet
        // GivePresent still removes the entry.
        switch(dat.category)
        {
            //どにゃつぼう獲得時の処理
            case PresentData.CATEGORY.PRESENT_DONYATSU:
                PurchasableCurrencyManager.instance.AddCurrency(amount);
                Debug.Log("どにゃつぼうを" + amount +"個獲得しました");
                break;

            //おさかな獲得時の処理
            case PresentData.CATEGORY.PRESENT_FISH:
                FishManager.Instance.AddFish(amount);
                Debug.Log("おさかなを" + amount + "個獲得しました");
                break;

            //アイテム(おさかな)
            case PresentData.CATEGORY.PRESENT_ITEM_GAIN_FISH:
                // Item categories map onto ItemData kinds only in this switch. A new item category
                // needs a case here and an icon at its enum value in PresentObjectMaker's sprite
                // array.
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_NONE_OVERLAP, amount, true);
                Debug.Log("おさかな+(アイテム)を" + amount + "個獲得しました");
                break;
            //アイテム(バリア)
            case PresentData.CATEGORY.PRESENT_ITEM_BARRIER:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_GUTS_ONE, amount, true);
                Debug.Log("バリア(アイテム)を" + amount + "個獲得しました");
                break;
            //アイテム(ジャンプ力アップ)
            case PresentData.CATEGORY.PRESENT_ITEM_JUMP_POWER_UP:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER, amount, true);
                Debug.Log("ジャンプ力アップ(アイテム)を" + amount + "個獲得しました");
                break;
            //アイテム（イーグルアイ）
            case PresentData.CATEGORY.PRESENT_ITEM_EXTEND_GET:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_DRAW_COLLIDER_UP, amount, true);
                Debug.Log("幸運(アイテム)を" + amount + "個獲得しました");
                break;
            //アイテム(3連ジャンプ)
            case PresentData.CATEGORY.PRESENT_ITEM_TRIPLE_JUMP:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_MAX_JUMP_NUM_UP, amount, true);
                Debug.Log("ジャンプ数(アイテム)を" + amount + "個獲得しました");
                break;
            //アイテム(グライド)
            case PresentData.CATEGORY.PRESENT_ITEM_GLIDE:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_GLIDE_ACTION_ON, amount, true);
                Debug.Log("グライド(アイテム)を" + amount + "個獲得しました");
                break;
            //アイテム(急降下)
            case PresentData.CATEGORY.PRESENT_ITEM_UNDER_DASH:
                ItemDataManager.Instance.AddItemData(ItemData.ITEM_KIND.ITEM_UNDER_DASH_ACTION_ON, amount, true);
                Debug.Log("急降下(アイテム)を" + amount + "個獲得しました");
                break;

            //アイテム(ハート)
            case PresentData.CATEGORY.PRESENT_HEART:
                StaminaManager.instance.AddStamina(amount);
                Debug.Log("ハート(アイテム)を" + amount + "個獲得しました");
                break;
            //猫服
            case PresentData.CATEGORY.PRESENT_EQUIPMENT:
                // Uses equipDictionaryKey, which PresentStock loads only for this category. The
                // count is added before the data is fetched for the log.
                EquipmentDataManager.Instance.AddEquipmentHasCount(dat.equipDictionaryKey, amount);

                EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(dat.equipDictionaryKey);

                Debug.Log(data.EquipName + "を" + amount + "個獲得しました");
                break;


        }
    }

    public void DestroyPresent()
    {
        // Removal shifts later entries down by one. ListUpdate then rebuilds every row so each
        // presentIndex matches its position again, and without it other rows would keep stale
        // indices.
        PresentStock.instance.DestroyPresent(presentIndex);
        PresentObjectMaker presentMaker = FindObjectOfType<PresentObjectMaker>();
        presentMaker.ListUpdate();

    }


}   
