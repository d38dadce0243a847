/*
 * Shows what the FriendNeko present gives. Each Set method activates one child object: the movie,
 * a blue, red or gold fish, or an item. SetItemObj also fills the item's image and count text.
 * Nothing here deactivates those children; CleanUpFriendNeko closes the panel through MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendNekoPresentPanel : MonoBehaviour {

    [SerializeField]
    GameObject MovieObj;

    [SerializeField]
    GameObject FishBlueObj;

    [SerializeField]
    GameObject FishRedObj;

    [SerializeField]
    GameObject FishGoldObj;

    [SerializeField]
    GameObject ItemObj;


    public void SetMovieObj()
    {
        MovieObj.SetActive(true);
    }

    public void SetFishBlueObj()
    {
        FishBlueObj.SetActive(true);
    }
    public void SetFishRedObj()
    {
        FishRedObj.SetActive(true);
    }
    public void SetFishGoldObj()
    {
        FishGoldObj.SetActive(true);
    }
    public void SetItemObj(ItemData.ITEM_KIND kind, PresentData present)
    {
        ItemObj.SetActive(true);

        ItemData data = ItemDataManager.Instance.GetItemData(kind);

        // The sprite comes from ItemDataManager by kind, while the label comes from the present's
        // category text. For example, PRESENT_ITEM_BARRIER with presentNum 3 gives "バリア×3".
        // ItemObj must contain the "Image/ItemImage" and "Text/CountText" paths.
        Transform Trans = ItemObj.transform.FindChild("Image/ItemImage");
        Trans.GetComponent<Image>().sprite = data.Sprite;

        Trans = ItemObj.transform.FindChild("Text/CountText");
        Trans.GetComponent<Text>().text = present.GetPresentCategoryText();
    }



    public void CleanUpFriendNeko()
    {
        MainMenu menu = FindObjectOfType<MainMenu>();
        menu.SetActiveFriendNako(false);
    }
}
