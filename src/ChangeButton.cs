/*
 * Drives the large action button in one of two modes. In change mode it stays non-interactable
 * until an equipment button passes a key that differs from the one now worn. Pressing it then
 * stores that key with the player and returns items. In move mode a press opens the ActiveButton
 * on the same object.
 */
using UnityEngine;

public class ChangeButton : MonoBehaviour {

  public enum ChangeType
  {
    TYPE_MOVE_EQUIP,
    TYPE_CHANGE_EQUIP
  }

  [SerializeField]
  public ChangeType buttonType; // どのボタンかの設定

  bool canChange;

  string changeEquipKey;

  void OnEnable()
  {
    // Each time the panel opens, the button starts disabled until a new key arrives.
    canChange = false;
  }

  public void SetSelectEquipKey(string key)
  {
    changeEquipKey = key;

    EquipmentData data = EquipmentDataManager.Instance.GetNowEquipmentData();

    canChange = data.name != key;
  }

  public void PushButton()
  {
    switch (buttonType)
    {
      case ChangeType.TYPE_CHANGE_EQUIP:
        this.ProcessChangeEquip();
        break;
      case ChangeType.TYPE_MOVE_EQUIP:
        this.ProcessMoveEquip();
        break;
      default:
        break;
    }

  }

  private void ProcessMoveEquip()
  {
    ActiveButton equipButton = this.transform.GetComponent<ActiveButton>();
    equipButton.OpenButton();
  }

  private void ProcessChangeEquip()
  {
    //切り替え処理をする
    PlayerDataManager.Instance.SetSelectEquipKey(changeEquipKey);

    EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(changeEquipKey);

    ItemDataManager.Instance.BackItems();

    AudioManager.instance.PlaySE("11_wear", false);

    // Resetting after the change keeps the same key from being applied twice.
    canChange = false;
  }

  // Update is called once per frame
  void Update () {
    switch (buttonType)
    {
      case ChangeType.TYPE_MOVE_EQUIP:
        break;
      case ChangeType.TYPE_CHANGE_EQUIP:
        this.GetComponent<UnityEngine.UI.Button>().interactable = canChange;
        break;
      default:
        break;
    }
	}
}
