using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// ギャラリー用の装備の列を作る。選択中の猫の装備を並べ、持っていない装備には覆いをかぶせる
/// ページのアイコン（ListIconMaker）もここで作るので、矢印でページをめくれる
/// </summary>
public class GalleryEquipButtonMaker : ButtonMaker
{
  public float betweenX = 10.0f;

  public GameObject baseObject;

  [SerializeField]
  private GameObject UnknownObject;//未所持の装備にかぶせる

  [SerializeField]
  private ListIconMaker iconMaker;

  List<EquipmentData> list;

  void OnEnable()
  {
    list = EquipmentDataManager.Instance.GetEquipmentDataList(PlayerDataManager.Instance.nekoId);
    Create();
    iconMaker.Initialize();
    //ギャラリーの猫を今の装備のアニメーターで出す（もどる時に GalleryButton が消す）
    EquipmentManager.instance.NekoEquipmentAnimatorUpdate(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY);
  }

  void OnDisable()
  {
    // Destroy はフレームの最後なので、ループ中の childCount は変わらない
    for (int i = 0; i < this.transform.childCount; i++)
    {
      Destroy(this.transform.GetChild(i).gameObject);
    }
    list.Clear();
    iconMaker.Destroy();
  }

  void Create()
  {
    for (int i = 0; i < list.Count; i++)
    {
      GameObject obj = (GameObject)ButtonMake(baseObject, this.transform.position);
      obj.transform.SetParent(this.transform);                         //ボタンを作成した親を選択した位置にする
      RectTransform trans = obj.GetComponent<RectTransform>();
      trans.localPosition = new Vector2(betweenX * i, 10);
      trans.localScale = new Vector3(1, 1, 1);

      obj.GetComponent<Image>().sprite = list[i].Sprite;

      //最初の装備はいつも持っている
      if (i != 0 && list[i].Count == 0)
      {
        GameObject objectLock = Instantiate(UnknownObject);
        objectLock.transform.SetParent(obj.transform, false);
      }
    }
  }
}
