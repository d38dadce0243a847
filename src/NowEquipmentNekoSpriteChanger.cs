/*
 * Sets this object's Image to the run or sit sprite of the player's current equipment, chosen by
 * kind in the Inspector. It refreshes on enable and whenever ChangeSprite is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowEquipmentNekoSpriteChanger : MonoBehaviour {

    private enum KIND
    {
        RUN,
        SIT
    }

    [SerializeField]
    private KIND kind;

    void OnEnable()
    {
        ChangeSprite();
    }


    public void ChangeSprite()
    {
        string equipKey = PlayerDataManager.Instance.equipKey;
        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(equipKey);

        switch (kind)
        {
            case KIND.RUN:      GetComponent<Image>().sprite = data.RunSprite;      break;
            case KIND.SIT:      GetComponent<Image>().sprite = data.SitSprite;      break;
        }


    }

}
