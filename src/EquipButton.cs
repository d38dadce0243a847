/*
 * One equipment slot button. A press sends its key to the ChangeButton, shows its details, and
 * swaps the previously pressed slot back to its normal sprite and enabled state. It then marks
 * itself with its choice sprite as the EquipmentPanel's current object.
 */
using UnityEngine;

public class EquipButton : MonoBehaviour {

  private GameObject checkCursor;
  private ChangeButton changeButton;

  public NekoData.NekoId nekoId;
  public string equipKey;

	// Use this for initialization
	void Awake () {

  }

  /// <summary>
  /// EquipButtonMaker calls this after filling equipKey, to find which slot holds the worn
  /// equipment.
  /// </summary>
  public bool CheckSelectEquip()
  {
    if (this.equipKey == PlayerDataManager.Instance.equipKey)
    {
      this.SetButtonTransform();
      return true;
    }
    return false;
  }

  public void PushButton()
  {
    //このメソッドはボタンを押した時に呼ばれてスクリプトが走っている状態の物なので、Awake()ではchangeButtonの参照取得準備が終わってないので
    //実行した時に取得されようにしている
    changeButton = GameObject.Find("RightBottomBigButton").GetComponent<ChangeButton>();

    SetButtonID();
    SetButtonTransform();

    //ボタンに設定された装着中の装備情報を取得する
    EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(this.equipKey);

    GameObject.FindObjectOfType<DetailPanel>().DetailUpdate(data, this.equipKey);

    //このボタンは押したので選択状態/また押される可能性が出てきたので情報選ぶ必要ある
    //このスクリプトのあるボタンは必ず意向規定画像じゃないから
    this.GetComponent<UnityEngine.UI.Button>().enabled = false;

    // This must run before nowEquipmentObject is overwritten below, since it reads that field to
    // find the slot to restore.
    this.BeforeButtonInit();
    this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = data.ChoiseSprite;
    //現在の押されたボタンであることをプレハブに記録したものを取得する
    GameObject.FindObjectOfType<EquipmentPanel>().nowEquipmentObject = this.gameObject;
  }

  public void BeforeButtonInit()
  {
    //前押したボタンをもとに戻す
    GameObject prevObject = GameObject.FindObjectOfType<EquipmentPanel>().nowEquipmentObject;

    // Needs nowEquipmentObject already set, which EquipButtonMaker.ChangeChoiceButton does for the
    // worn slot when the list is built.
    EquipmentData oldEquipmentData = EquipmentDataManager.Instance.GetEquipmentData(prevObject.GetComponent<EquipButton>().equipKey);

    prevObject.GetComponent<UnityEngine.UI.Image>().sprite = oldEquipmentData.Sprite;

    //元に戻したので、押せれるよう天井
    prevObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
  }

  public void SetButtonID()
  {
    changeButton.SetSelectEquipKey(this.equipKey);
  }

  public void SetButtonTransform()
  {
  }
}
