/*
 * Builds the equipment slot buttons for the current cat each time it is enabled. It loads that
 * cat's equipment list and creates one button per entry plus a trailing coming-soon slot. It marks
 * the worn entry and records its group in the ListIconEquip maker, then shifts ContentEquip so
 * that group is on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EquipButtonMaker : ButtonMaker
{
  public float betweenX = 10.0f;
  private int verticalNum;
  private float offsetX;

  public GameObject baseObject;

  [SerializeField]
  private Sprite nakedSprite;//装備なしの時に装着する

  [SerializeField]
  private Sprite lockSprite;

  [SerializeField]
  private GameObject UnknownObject;

  [SerializeField]
  private Sprite comingSoonSprite;//今後実装予定

  List<EquipmentData> list;

  private ListIconMaker iconMaker;

  // Use this for initialization
  void OnEnable()
  {
    iconMaker = GameObject.Find("ListIconEquip").GetComponent<ListIconMaker>();
    SetUp();
    Create();
    iconMaker.Initialize();

    Transform trans = GameObject.Find("ContentEquip").transform;
    float offset = betweenX * iconMaker.DrawNumGroup;
    // Example: nowGroupNum 2, betweenX 10 and DrawNumGroup 4 give offset 40 and x = -80 - 115 =
    // -195.
    trans.localPosition = new Vector3(-iconMaker.nowGroupNum * offset - 115.0f, 0.0f, 0.0f);
  }

  public void SetUp()
  {
    list = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
    verticalNum = list.Count;
  }

  public void Destroy()
  {
    for (int i = 0; i < this.transform.childCount; i++)
    {
      Destroy(this.transform.GetChild(i).gameObject);
    }
    list.Clear();
    iconMaker.Destroy();
  }

  void Create()
  {
    for (int i = 0; i < verticalNum + 1; i++)
    {
      GameObject obj = (GameObject)ButtonMake(baseObject, this.transform.position);
      obj.transform.SetParent(this.transform);                         //ボタンを作成した親を選択した位置にする
      RectTransform trans = obj.GetComponent<RectTransform>();         //RectTranceformを取得する
      // i % (verticalNum + 1) is just i here, and offsetX is never assigned, so slots sit at
      // betweenX * i on a row at y 10.
      trans.localPosition = new Vector2(betweenX * (i % (verticalNum + 1) - offsetX), 10);   //ボタンの二人を配置座標を決定する  
      trans.localScale = new Vector3(1, 1, 1);

      //装備の解除状況から小画像を張り替える
      if (i == 0) { ProcessEquip(obj, i); }
      else if (i == verticalNum) { ProcessComingSoon(obj); }
      else if (list[i].Count == 0) { ProcessLock(obj, i); }
      else{ ProcessEquip(obj, i); }

      // The group holding the worn slot is its index divided by DrawNumGroup; the ContentEquip
      // shift in OnEnable reads this value.
      if (obj.GetComponent<EquipButton>().CheckSelectEquip()) { iconMaker.nowGroupNum = i / iconMaker.DrawNumGroup; }

    }
  }

  //装備の小画像をセットする
  private void ProcessEquip(GameObject obj, int num)
  {
    obj.GetComponent<Image>().sprite = list[num].Sprite;
    obj.GetComponent<EquipButton>().nekoId = list[num].Id;
    obj.GetComponent<EquipButton>().equipKey = list[num].name;

    this.ChangeChoiceButton(obj);
  }

  public void ChangeChoiceButton(GameObject obj)
  {
    // The worn slot gets its choice sprite and becomes the EquipmentPanel's current object, which
    // EquipButton.BeforeButtonInit later restores. Its Button component is disabled so it can't be
    // pressed again.
    if (obj.GetComponent<EquipButton>().equipKey == PlayerDataManager.Instance.equipKey)
    {
      EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(PlayerDataManager.Instance.equipKey);
      obj.GetComponent<Image>().sprite = data.ChoiseSprite;
      GameObject.FindObjectOfType<EquipmentPanel>().nowEquipmentObject = obj;

      //すでに装着している!　つまり!ボタンを押せなくする
      obj.GetComponent<Button>().enabled = false;
    }
  }

  //装備なしの小画像をセットする
  private void ProcessNaked(GameObject obj)
  {
    obj.GetComponent<Image>().sprite = nakedSprite;
    obj.GetComponent<EquipButton>().nekoId = PlayerDataManager.Instance.nekoId;
    obj.GetComponent<EquipButton>().equipKey = list[0].name;
  }

  //アンロックされていない装備の小画像をセットする
  private void ProcessLock(GameObject obj, int num)
  {
    // The overlay is parented with worldPositionStays false so it keeps its prefab layout inside
    // the slot. Key and id are still filled so CheckSelectEquip works on locked slots.
    GameObject objectLock = Instantiate(UnknownObject);
    objectLock.transform.SetParent(obj.transform, false);

    obj.GetComponent<Button>().interactable = false;
    obj.GetComponent<Image>().sprite = list[num].Sprite;
    obj.GetComponent<EquipButton>().nekoId = list[num].Id;
    obj.GetComponent<EquipButton>().equipKey = list[num].name;
  }

  //今後実装予定の小画像をセットする
  private void ProcessComingSoon(GameObject obj)
  {
    obj.GetComponent<Button>().interactable = false;
    obj.GetComponent<Image>().sprite = comingSoonSprite;
  }
}
