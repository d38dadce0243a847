/*
 * Builds the row of item and skill buttons on the run-ready screen and keeps them in step with
 * RunReadyManager. On enable it asks RunReadyManager to settle the equipped skills and loads every
 * item's data. It then creates one button per buttonList entry, centred on this object, plus an
 * optional coming-soon slot. Skill buttons whose skill RunReadyManager reports as held get a yet
 * overlay and are disabled, and UpdateButton reapplies that choice after a skill is picked.
 * Disabling destroys the buttons and empties the data list, so the next enable starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemButtonMaker : ButtonMaker
{
  public GameObject baseObject;

  [SerializeField]
  private Sprite yetSprite;

  [SerializeField]
  private ItemData.ITEM_KIND[] buttonList;

  [SerializeField]
  private ItemTextMaker itemTextMaker;

  [SerializeField]
  private bool makeComingSoon;

  [SerializeField]
  private Sprite itemComingSoonSprite;
  public float betweenX = 10.0f;

  List<ItemData> itemList = new List<ItemData>();

  //レディー前のスキルの初期化のためだけにこれがある
  void OnEnable()
  {
    //スキルのボタンが押したもの同士でかぶらないように初期化する
    RunReadyManager.Instance.SetEquipSkill();

    this.SetUp();
    Create();
  }

  void OnDisable()
  {
    Destroy();
  }

  public void SetUp()
  {
    // itemList is filled in ITEM_KIND order and later indexed by (int)kind, which only lines up if
    // ITEM_EXTEND_JUMP_POWER is the enum's zero value.
    for (ItemData.ITEM_KIND i = ItemData.ITEM_KIND.ITEM_EXTEND_JUMP_POWER; i < ItemData.ITEM_KIND.ITEM_MAX; i++)
    {
      ItemData data = ItemDataManager.Instance.GetItemData(i);
      itemList.Add(data);
    }
  }

  void Destroy()
  {
    for (int i = 0; i < this.transform.childCount; i++)
    {
      Destroy(this.transform.GetChild(i).gameObject);
    }
    itemList.Clear();
  }

  void Create()
  {
    //アイテムの数取得
    int verticalNum = buttonList.Length;

    if (makeComingSoon) verticalNum++;

    for (int i = 0; i < verticalNum; i++)
    {
      float offsetX = 0.0f;
      // This is the centring offset in button widths. 4 buttons give 4 / 2 - 0.5 = 1.5 and
      // positions -1.5, -0.5, 0.5, 1.5; 5 buttons give 2 and positions -2 to 2.
      if (verticalNum % 2 == 0)
      {
        offsetX = verticalNum / 2 - 0.5f;
      }
      else
      {
        offsetX = verticalNum / 2;
      }
      GameObject obj = (GameObject)ButtonMake(baseObject, this.transform.position);
      obj.transform.SetParent(this.transform);                         //ボタンを作成した親を選択した位置にする
      RectTransform trans = obj.GetComponent<RectTransform>();         //RectTranceformを取得する
      trans.localPosition = new Vector2(betweenX * (i % verticalNum - offsetX), 0);   //ボタンの二人を配置座標を決定する  
      trans.localScale = new Vector3(1, 1, 1);

      if (makeComingSoon && i == verticalNum - 1)
      {
        //comingsoonボタン作成
        obj.GetComponent<Image>().sprite = itemComingSoonSprite; //プランニングの作りによってはiconプログラム側での指定が必要かも;
        obj.GetComponent<Button>().interactable = false;
      }
      else
      {
        obj.GetComponent<ItemButton>().itemData = itemList[(int)buttonList[i]];
        //スキルのボタンのみ処理が変わる
        if (buttonList[i] >= ItemData.ITEM_KIND.ITEM_YES || !RunReadyManager.Instance.hasSkill[(int)buttonList[i]])
        {
          ProcessNormalButton(obj, i);
        }
        else
        {
          ProcessYetButton(obj, i);
        }
      }
    }
  }

  void MakeComingSoon()
  {
  }

  //スキルの決定ボタンロギングされた時に呼ぶ
  public void UpdateButton()
  {
    //スキルのボタンが押したもの同士でかぶらないように初期化する
    RunReadyManager.Instance.SetEquipSkill();

    int verticalNum = buttonList.Length;
    for (int i = 0; i < verticalNum; i++)
    {
      // Relies on the children being in buttonList order from Create; the coming-soon child, which
      // comes last, is left alone.
      GameObject obj = this.transform.GetChild(i).gameObject;

      //スキルのボタンのみ処理が変わる
      if (buttonList[i] >= ItemData.ITEM_KIND.ITEM_YES || !RunReadyManager.Instance.hasSkill[(int)buttonList[i]])
      {
        ProcessNormalButton(obj, i);
      }
      else
      {
        ProcessYetButton(obj, i);
      }
    }
  }

  //未所持のアイテムのボタンになる場合のボタンに置換する
  private void ProcessNormalButton(GameObject obj, int num)
  {
    RunReadyManager.Instance.isUse[(int)buttonList[num]] = false;

    obj.GetComponent<Image>().sprite = itemList[(int)buttonList[num]].Sprite;
    obj.GetComponent<Button>().interactable = true;

    ItemButton script = obj.GetComponent<ItemButton>();
    script.kind = buttonList[num];
    script.IsUse = itemList[(int)buttonList[num]].IsUse;

    //未使用だか使用だかの印を変える
    Transform imageYet = obj.transform.FindChild("ImageYet");
    if (imageYet != null)
    {
      Destroy(imageYet.gameObject);
      // Destroy only takes effect at the end of the frame, so the overlay is detached now to keep
      // a later FindChild in the same frame from seeing it.
      imageYet.parent = null;
    }
  }

  //所持アイテムのスキルボタンの印をつける
  private void ProcessYetButton(GameObject obj, int num)
  {
    RunReadyManager.Instance.isUse[(int)buttonList[num]] = true;
    RectTransform trans = baseObject.GetComponent<RectTransform>();

    Transform imageYet = obj.transform.FindChild("ImageYet");
    // An existing overlay means the button is already in this state, so repeated UpdateButton
    // calls don't stack overlays or return items twice.
    if (imageYet == null)
    {
      GameObject imageObject = new GameObject("ImageYet");
      Image image = imageObject.AddComponent<Image>();
      image.sprite = yetSprite;

      // The overlay is parented to the maker first so position and scale are copied in world
      // terms. It is then moved under the button so it travels and is destroyed with it, and its
      // size comes from the baseObject prefab.
      imageObject.transform.parent = this.transform;
      imageObject.transform.position = obj.transform.position;
      imageObject.transform.localScale = obj.transform.localScale;
      imageObject.GetComponent<RectTransform>().sizeDelta = new Vector2(trans.sizeDelta.x, trans.sizeDelta.y);
      imageObject.transform.parent = obj.transform;

      obj.GetComponent<Button>().interactable = false;
      obj.GetComponent<Image>().sprite = itemList[(int)buttonList[num]].Sprite;
      ItemButton itemScript = obj.GetComponent<ItemButton>();
      itemScript.kind = buttonList[num];

      if (itemScript.itemData.IsUse) itemScript.BackItem();
    }
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
