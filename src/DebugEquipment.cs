/*
 * Debug entry point that passes a requested level straight to
 * EquipmentDataManager.AddAllEquipmentHasCount.
 */
using UnityEngine;

public class DebugEquipment : MonoBehaviour {

    //アイテムのレベルを変更するメソッド
    public void SetLevelEquipment( int destLevel ) {
        EquipmentDataManager.Instance.AddAllEquipmentHasCount( destLevel );
    }//SetLevelEquipment

}//class
