/*
 * Shows a label under each item in ItemKind: the owned count when the player has some, otherwise
 * the price. Labels are centred the same way as ItemButtonMaker's row and are destroyed on
 * disable, and UpdateButton rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemTextMaker : ButtonMaker
{
  public float betweenX = 10.0f;
  public float betweenY = 10.0f;
  float offsetX;

  //位置
  Vector3 position;

  [SerializeField]
  public GameObject needFishPrefab;
  public GameObject hasItemPrefab;

  public ItemData.ITEM_KIND[] ItemKind;

  private enum prefabID
  {
    NONE,
    STOCK
  }

  List<ItemData> itemList = new List<ItemData>();

  void Awake()
  {
    for (ItemData.ITEM_KIND i = ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER; i < ItemData.ITEM_KIND.ITEM_MAX; i++)
    {
      ItemData data = ItemDataManager.Instance.GetItemData(i);
      itemList.Add(data);
    }
  }

  void OnEnable()
  {
    for (int i = 0; i < ItemKind.Length; i++)
    {
      // Gives the same value on each pass: for 4 kinds offsetX is 1.5, for 3 kinds it is 1.
      if (ItemKind.Length % 2 == 0) { offsetX = ItemKind.Length / 2 - 0.5f; }
      else { offsetX = ItemKind.Length / 2; }

      int itemNo = (int)ItemKind[i];
      if (itemList[itemNo].Count != 0) { ProcesshasItemPrefab(i, itemNo); }
      else { ProcessNeedFishPrefab(i, itemNo); }
    }
  }

  void OnDisable()
  {
    DestroyItemButton();
  }

  /// <summary>
  /// Assumes the first ItemKind.Length children are exactly the labels made here.
  /// </summary>
  void DestroyItemButton()
  {
    int verticalNum = ItemKind.Length;

    //前の奴削除
    for (int i = 0; i < verticalNum; i++)
    {
      Transform trans = this.transform.GetChild(i);
      Destroy(trans.gameObject);
      trans = null;
    }
  }

  //再生成
  public void UpdateButton()
  {
    // Destroyed children stay in place until the end of the frame, so the new labels are appended
    // after them and the loop still finds the old ones by index. The new labels are placed with
    // the offsetX kept from OnEnable.
    DestroyItemButton();

    //アイテムの数取得
    int verticalNum = ItemKind.Length;

    //作る
    for (int i = 0; i < verticalNum; i++)
    {
      GameObject obj = this.transform.GetChild(i).gameObject;

      int itemNo = (int)ItemKind[i];
      if (itemList[itemNo].Count != 0) { ProcesshasItemPrefab(i, itemNo); }
      else { ProcessNeedFishPrefab(i, itemNo); }
    }
  }

  //必要魚の数
  void ProcessNeedFishPrefab(int i, int itemNo)
  {
    GameObject needFish = Instantiate(needFishPrefab);
    needFish.transform.parent = this.transform;
    RectTransform trans = needFish.GetComponent<RectTransform>();
    // x = betweenX * (i - offsetX); with 3 kinds and betweenX 10, labels land at -10, 0 and 10.
    trans.localPosition = new Vector2(betweenX * (i - offsetX), 0);   //ボタンの二人を配置座標を決定する  
    trans.localScale = new Vector3(1, 1, 1);

    Text text = needFish.GetComponentInChildren<Text>();
    text.text = itemList[itemNo].Price.ToString();
  }

  //アイテムを持っている場合の表示？
  void ProcesshasItemPrefab(int i, int itemNo)
  {
    GameObject hasItem = Instantiate(hasItemPrefab);
    hasItem.transform.parent = this.transform;
    RectTransform trans = hasItem.GetComponent<RectTransform>();
    trans.localPosition = new Vector2(betweenX * (i - offsetX), 0);   //ボタンの二人を配置座標を決定する  
    trans.localScale = new Vector3(1, 1, 1);

    Text text = hasItem.GetComponentInChildren<Text>();
    text.text = itemList[itemNo].Count.ToString();
  }
}
