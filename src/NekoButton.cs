/*
 * Cat selection button. A press stores its nekoId as the player's selected cat, switches the main
 * scene to EQUIPMENT_2, and refreshes the cat sprite, the equipment-screen sprite and the profile
 * panel. Each of these objects is found in the scene at press time.
 */
using UnityEngine;

public class NekoButton : MonoBehaviour
{
	private RunReadyManager runReadyManager;
	private MainSceneManager mainSceneManager;

	public NekoData.NekoId nekoId;

	#region private function
	private void Awake()
	{
		runReadyManager = FindObjectOfType<RunReadyManager> ();
		mainSceneManager = FindObjectOfType<MainSceneManager> ();
	}
	#endregion

	public void CheckSelectNeko()
	{
		if(nekoId == PlayerDataManager.Instance.nekoId)
		{
			SetButtonTransform ();
		}
	}

	public void PushButton()
	{
		// The choice is stored first, so the mode change and refresh calls run after the selection
		// has changed.
		SetButtonID ();
		SetButtonTransform ();

		mainSceneManager.ModeChangeButton (MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT_2);

		//ねこ画像変更
		var nekoButtonMaker = FindObjectOfType<NekoButtonMaker>();
		nekoButtonMaker.ChangeNekoSprite (this.gameObject);

		//Nekoの図鑑画像を変更
		var changer = FindObjectOfType<NowEquipmentNekoSpriteChanger>();
		changer.ChangeSprite ();

		NekoProfilePanel profile = FindObjectOfType<NekoProfilePanel> ();
		profile.PanelUpdate ();
	}

	//ねこ番号の変更
	public void SetButtonID()
	{
		PlayerDataManager.Instance.SetSelectNeko(nekoId);
	}

	//回転と位置情報を変更
	public void SetButtonTransform()
	{
	}
}
