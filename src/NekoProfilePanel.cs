/*
 * Shows the name and gallery profile sprite of the NekoData for PlayerDataManager's nekoId. It
 * refreshes on enable and whenever PanelUpdate is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoProfilePanel : MonoBehaviour {

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private Image nekoProfileImage;


    // Use this for initialization
    void OnEnable()
    {
        PanelUpdate();

    }
	

	public void PanelUpdate()
    {
        NekoData data = NekoDataManager.Instance.GetNekoData(PlayerDataManager.Instance.nekoId);

        nameText.text = data.Name;
        nekoProfileImage.sprite = data.NekoGalleryProfileSprite;
    }
}
