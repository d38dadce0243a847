/*
 * Builds the cat selection buttons each time it is enabled and tracks which one is chosen. It
 * loads every cat's data in NekoId order, sizes the parent area to fit, and creates a button per
 * cat plus a final coming-soon slot. Unlocked cats get a normal or choice sprite, while locked
 * ones get a lock overlay and no interaction. The ListIconNeko maker's current group comes from
 * the player's cat id, and ChangeNekoSprite moves the choice sprite when another cat is picked.
 * Disabling destroys the buttons and empties the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NekoButtonMaker : ButtonMaker
{
  public float betweenX = 10.0f;  //ボタンとボタンの間隔(横)
  public float betweenY = 0.0f;   //ボタンとボタンの間隔(縦)

  //ネコのボタン画像
  [SerializeField]
  private Sprite lockSprite;

  [SerializeField]
  private Sprite[] nekoSprite;

  [SerializeField]
  private Sprite[] nekoChoiceSprite;
  private GameObject nowChoiceButton;

  List<NekoData> nekoList = new List<NekoData>();

  public GameObject baseObject;

  private ListIconMaker iconMaker;

  // Use this for initialization
  void OnEnable()
  {
    iconMaker = GameObject.Find("ListIconNeko").GetComponent<ListIconMaker>();
    // The group is the player's cat id divided by DrawNumGroup, set before the buttons are made
    // and before iconMaker is initialized.
    iconMaker.nowGroupNum = (int)PlayerDataManager.Instance.nekoId / iconMaker.DrawNumGroup;

    SetUp();
    CreateNagayaneko();
    iconMaker.Initialize();
  }
  void OnDisable()
  {
    Destroy();
  }
  public void SetUp()
  {
    for (NekoData.NekoId i = NekoData.NekoId.ID_TAMANOJOU; i < NekoData.NekoId.ID_MAX; i++)
    {
      NekoData data = NekoDataManager.Instance.GetNekoData(i);
      nekoList.Add(data);
    }

    // The width leaves room for two spare slots: 6 cats with betweenX 10 give 10 * 8 - 0.25 =
    // 79.75.
    float width = betweenX * (nekoList.Count + 2) - 0.25f;
    float height = 100.0f;
    this.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
  }

  public void Destroy()
  {
    for (int i = 0; i < this.transform.childCount; i++)
    {
      Destroy(this.transform.GetChild(i).gameObject);
    }
    nekoList.Clear();
    iconMaker.Destroy();
  }

  void Create()
  {
    int verticalNum = nekoList.Count;

    for (int i = 0; i < verticalNum; i++)
    {
      GameObject obj = (GameObject)ButtonMake(baseObject, this.transform.position);
      obj.transform.SetParent(this.transform);                         //ボタンを作成した親を選択した位置にする
      RectTransform trans = obj.GetComponent<RectTransform>();         //RectTranceformを取得する
      trans.localPosition = new Vector2(betweenX * (i % verticalNum), 0);   //ボタンの二人を配置座標を決定する  
      trans.localScale = new Vector3(1, 1, 1);
      if (nekoList[i].CanUse) { ProcessNormalButton(obj, i); }
      else { ProcessLock(obj, i); }

      //選択されているボタン调整
      obj.GetComponent<NekoButton>().CheckSelectNeko();
    }
  }

  //ブラウザ版のにゃが屋ゲーム用にネコId以外のボタンを生成した後にネコのボタンを生成する
  void CreateNagayaneko()
  {
    int verticalNum = nekoList.Count;
    float w;
    float h = 0.0f;
    bool isShiftRow = false;
    int column = 0;
    for (int i = 0; i < verticalNum + 1; i++)
    {
      GameObject obj = (GameObject)ButtonMake(baseObject, this.transform.position);
      obj.transform.SetParent(this.transform);                         //ボタンを作成した親を選択した位置にする
      // Columns run 0, 1, 2 and then wrap, and each wrap flips isShiftRow. Since h is reset on
      // every pass, rows alternate between y 0 and y -betweenY.
      w = column * betweenX;
      if (isShiftRow) h -= betweenY;
      RectTransform trans = obj.GetComponent<RectTransform>();         //RectTranceformを取得する
      trans.localPosition = new Vector2(w, h);   //ボタンの二人を配置座標を決定する  
      trans.localScale = new Vector3(1, 1, 1);

      //さらに用意したCOMINGSOONを調整する
      if (i == verticalNum)
      {
        obj.GetComponent<Button>().interactable = false;
        obj.GetComponent<Image>().sprite = nekoSprite[i];
        return;
      }

      if (nekoList[i].CanUse) { ProcessNormalButton(obj, i); }
      else { ProcessLock(obj, i); }

      //選択されているボタン调整
      obj.GetComponent<NekoButton>().CheckSelectNeko();

      column++;
      h = 0;
      if (column % 3 == 0)
      {
        column = 0;

        if (!isShiftRow) isShiftRow = true;
        else isShiftRow = false;
      }
    }
  }

  //使用できるのボタン設定
  private void ProcessNormalButton(GameObject obj, int num)
  {
    // The button index is cast straight to NekoId, so index and id match only if ID_TAMANOJOU is
    // zero.
    obj.GetComponent<NekoButton>().nekoId = (NekoData.NekoId)num;

    //選択されているボタン调整
    if (obj.GetComponent<NekoButton>().nekoId == PlayerDataManager.Instance.nekoId)
    {
      nowChoiceButton = obj;
      obj.GetComponent<Image>().sprite = nekoChoiceSprite[num];
    }
    else
    {
      obj.GetComponent<Image>().sprite = nekoSprite[num];
    }
  }

  //使用できないのボタン設定
  private void ProcessLock(GameObject obj, int num)
  {
    RectTransform trans = baseObject.GetComponent<RectTransform>();

    // The lock image is made a child of the maker, not the button, placed at the button's world
    // position with the baseObject prefab's size. Destroy clears it along with the buttons.
    GameObject imageObject = new GameObject("Imagelock");
    Image image = imageObject.AddComponent<Image>();
    image.sprite = lockSprite;

    imageObject.transform.parent = this.transform;
    imageObject.transform.position = obj.transform.position;
    imageObject.transform.localScale = obj.transform.localScale;
    imageObject.GetComponent<RectTransform>().sizeDelta = new Vector2(trans.sizeDelta.x, trans.sizeDelta.y);

    obj.GetComponent<Button>().interactable = false;
    obj.GetComponent<Image>().sprite = nekoSprite[num];

    obj.GetComponent<NekoButton>().nekoId = (NekoData.NekoId)num;

  }

  //選択したネコの画像を不透明に、前の画像を透明にする
  public void ChangeNekoSprite(GameObject obj)
  {
    // Needs nowChoiceButton, which is only set when the player's cat was built as an unlocked
    // button.
    nowChoiceButton.GetComponent<Image>().sprite = nekoSprite[(int)nowChoiceButton.GetComponent<NekoButton>().nekoId];
    obj.GetComponent<Image>().sprite = nekoChoiceSprite[(int)obj.GetComponent<NekoButton>().nekoId];
    nowChoiceButton = obj;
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
