/*
 * Item slot button for the run preparation screen: each press either returns a selected item or
 * selects it, paid from stock or from fish. State lives in the assigned ItemData and in
 * RunReadyManager, whose totalItemPrice adds up fish costs for items with no stock and whose
 * item-use flags are indexed by item kind. Start must run before PushButton, because it caches the
 * Image and the RunReadyManager that PushButton uses. A static helper rewrites one colour of a
 * Button's ColorBlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour
{
    private const float COLOR_VALUE = 0.30f;

    private ItemData _itemData;
	private bool isUse;
	private bool hasSkill;

	private Button button;
	private Image image;

	private RunReadyManager runReadyManager;

	public ItemData.ITEM_KIND kind;
	
	#region property

	public ItemData itemData
	{
		set{ _itemData = value; }
		get{ return _itemData; }
	}

	public bool IsUse
	{
		set{ isUse = value; }
		get{ return isUse; }
	}

	public bool HasSkill
	{
		set{ hasSkill = value; }
		get{ return hasSkill; }
	}

	#endregion

	//---------------------
	//仮置き用
	//---------------------
	private void Start()
	{
		button = GetComponent<Button> ();
		image = GetComponent<Image> ();

		runReadyManager = FindObjectOfType<RunReadyManager> ();
	}

	private void Update()
	{

	}

	/// <summary>
	/// アイテムをセットもしくは外します
	/// </summary>
	public void PushButton()
	{
		// Pressing an item that is already selected returns it, refreshes every item text, and
		// restores the default explanation and the normal sprite.
		if(itemData.IsUse == true)
		{
			BackItem ();
			ItemTextMaker[] textObjects = FindObjectsOfType<ItemTextMaker>() ;

			foreach(var textObject in textObjects)
			{
				textObject.UpdateButton ();
			}

			AudioManager.instance.PlaySE ("03_cancel", false);

			runReadyManager.SetExplanationSprite(runReadyManager.defaultItemExplanation);
			image.sprite = ItemDataManager.Instance.GetItemData(kind).Sprite;
			return;
		}

		if(itemData.IsUse == false)
		{
			//魚が足りているか足りていないか
			if(itemData.Count == 0)
			{
				// With no stock the item is bought with fish. Its price is added to the running
				// total first and rolled back if the total exceeds the fish held. E.g. 100 fish, a
				// total of 80 and a price of 30 give 110; 100 - 110 < 0, so the total returns to
				// 80.
				runReadyManager.totalItemPrice += _itemData.Price;
				if (FishManager.Instance.fishCount - runReadyManager.totalItemPrice < 0)
				{
					var panelManager = FindObjectOfType<PanelManager>();
					panelManager.MakeFishEmptyPanel();
					runReadyManager.totalItemPrice -= _itemData.Price;
					return;
				}

				isUse = true;
				itemData.IsUse = true;
				// isConsume false marks this selection as paid with fish rather than taken from
				// stock.
				itemData.isConsume = false;
				runReadyManager.SetItemUse((int)kind, true);
				Debug.Log(kind + "を使用します");

				AudioManager.instance.PlaySE ("01_decide_1", false);

				runReadyManager.SetExplanationSprite (itemData.ExplanationSprite);
				image.sprite = ItemDataManager.Instance.GetItemData(kind).ChoiceSprite;
				return;
			} 
			// With stock left, one unit is taken and the selection is marked as consumed from
			// stock.
			itemData.Count -= 1;

			ItemTextMaker[] textObjects = FindObjectsOfType<ItemTextMaker>();
			foreach (var textObject in textObjects)
			{
				textObject.UpdateButton();
			}

			isUse = true;
			itemData.IsUse = true;
			itemData.isConsume = true;
			runReadyManager.SetItemUse((int)kind, true);
			itemData.isConsume = true;

			AudioManager.instance.PlaySE ("01_decide_1", false);

			runReadyManager.SetExplanationSprite (itemData.ExplanationSprite);
			image.sprite = ItemDataManager.Instance.GetItemData(kind).ChoiceSprite;
		}
	}

	//アイテムから身を引きます
	public void BackItem()
	{
		itemData.BackItem ();
		runReadyManager.SetItemUse ((int)kind, false);
        Debug.Log(kind + "を取り消します");
	}

    public static void BtnStateColorChange(Button btn,Color color,int changeState)
    {
        // ColorBlock is a struct, so the edited copy must be assigned back to btn.colors.
        // changeState 0 to 3 picks the normal, highlighted, pressed or disabled colour, and any
        // other value leaves the colours unchanged.
        ColorBlock cb = btn.colors;
        
        switch (changeState)
        {
            case 0:
                cb.normalColor = color;
                break;
            case 1:
                cb.highlightedColor = color;
                break;
            case 2:
                cb.pressedColor = color;
                break;
            case 3:
                cb.disabledColor = color;
                break;
            default:
                break;
        }
        btn.colors = cb;
    }

}
