/*
 * Shows StandbySprite[1] if RunReadyManager reports this item kind in use and StandbySprite[0]
 * otherwise, so the array needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseItemUI : MonoBehaviour
{
    [SerializeField]
    private ItemData.ITEM_KIND kind;

    private Image image;

    public Sprite[] StandbySprite;

    int spriteNum;
    // Use this for initialization
    void Start()
    {
        image = this.gameObject.GetComponent<Image>();

        if(!RunReadyManager.Instance.GetItemUse((int)kind))
        {
            spriteNum = 0;
        }

        if (RunReadyManager.Instance.GetItemUse((int)kind))
        {
            spriteNum = 1;
        }
        image.sprite = StandbySprite[spriteNum];
    }

}
