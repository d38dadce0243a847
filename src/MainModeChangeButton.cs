/*
 * Drives the main scene's three corner buttons. Each button's kind picks a handler, and the
 * handler branches on the manager's current mode to change mode, load another scene or close an
 * open panel. The sprite follows the current mode each time the button is enabled. Handlers
 * overwrite nextMode before calling ModeChange, so the serialized value only matters when
 * ModeChange is called directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainModeChangeButton : MonoBehaviour
{

    public enum MAIN_BUTTON_KIND
    {
        LEFT_TOP,
        RIGHT_BOTTOM_BIG,
        RIGHT_BOTTOM_SMALL

    }

    [SerializeField]
    private MAIN_BUTTON_KIND kind;
    [SerializeField]
    private Sprite[] buttonSprite;
    [SerializeField]
    private MainSceneManager.MAIN_SCENE_MODE nextMode;

    //panelとかでボタンが使えないかのチェック
    public bool isNonActive = false;

    MainSceneManager mainSceneManager;
    PanelManager panelManager;

    void Awake()
    {
        mainSceneManager = FindObjectOfType<MainSceneManager>();
        panelManager = FindObjectOfType<PanelManager>();
    }

    private void OnEnable()
    {
        // OnEnable runs right after Awake for the same object, so mainSceneManager has already
        // been looked up here.
        SpriteUpdate();
    }

    //ボタンのモード変更
    public void ModeChange()
    {
        mainSceneManager.ModeChangeButton(nextMode);									   
    }

    //自分のスプライトを変更
    public void SpriteUpdate()
    {
        GetComponent<Image>().sprite = buttonSprite[(int)(mainSceneManager.nowMode)];
    }

    //ボタンが押された時に起動する
    public void PushButton()
    {
        switch (kind)
        {
            case MAIN_BUTTON_KIND.LEFT_TOP:
				// If a panel is open, the left-top press only closes it. During the EQUIPMENT
				// tutorial the press is treated as having no panel open, so it always goes on to
				// the mode handling.
				bool isClosingPanel = panelManager.PanelOpenCheck();
				if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.EQUIPMENT)
				{
					isClosingPanel = false;
				}
                if (isClosingPanel)
                {
                    panelManager.destroyPanel();
                }

                if (!isClosingPanel)
                {
                    leftTopButtonPush();
                }
                break;
            case MAIN_BUTTON_KIND.RIGHT_BOTTOM_BIG:
                rightBottomBigButtonPush();
                break;
            case MAIN_BUTTON_KIND.RIGHT_BOTTOM_SMALL:
                rightBottomSmallButtonPush();
                break;
        }
    }

    //左上のボタンを押された時
    public void leftTopButtonPush()
    {
        switch (mainSceneManager.nowMode)
        {
            // In the main menu, the left-top button opens the recommendation panel through
            // MainMenu.
            case MainSceneManager.MAIN_SCENE_MODE.MAIN_MENU:
                //ピンチランパネルを出す
                FindObjectOfType<MainMenu>().PushReccomendButton();
                break;
            case MainSceneManager.MAIN_SCENE_MODE.SET_UP:
                nextMode = MainSceneManager.MAIN_SCENE_MODE.MAIN_MENU;
                ModeChange();
                break;
            // From either equipment mode, the button re-enables the ChangeButton and switches to
            // the mode stored in returnNagayaMode.
            case MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT:
            case MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT_2:
                //変更ボタンも復旧させる
                FindObjectOfType<ChangeButton>().GetComponent<Button>().interactable = true;

                nextMode = mainSceneManager.returnNagayaMode;
                ModeChange();
                break;

        }
    }

    //右したの大きいボタンを押された時
    public void rightBottomBigButtonPush()
    {
        switch (mainSceneManager.nowMode)
        {
            case MainSceneManager.MAIN_SCENE_MODE.MAIN_MENU:
                nextMode = MainSceneManager.MAIN_SCENE_MODE.SET_UP;
                ModeChange();
                break;
            case MainSceneManager.MAIN_SCENE_MODE.SET_UP:
                // In SET_UP, the big button starts the run through a MainButton on this same
                // object.
                GetComponent<MainButton>().GoRunGame();
                break;
            case MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT:
                // Loads the "CapsuleToy" scene and then records in GameManager which main mode to
                // come back to.
                GameManager.instance.LoadScene("CapsuleToy", 0.3f);
                SetReturnMainMode();
                break;
            case MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT_2:
                // In EQUIPMENT_2, the big button presses the ChangeButton on this object and then
                // returns to EQUIPMENT.
                GetComponent<ChangeButton>().PushButton();
                nextMode = MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT;
                ModeChange();
                break;
        }
    }

    /// <summary>
    /// Maps returnNagayaMode MAIN_MENU to NAGAYA_TO_MAIN and SET_UP to NAGAYA_TO_SETUP; any other
    /// mode leaves returnMainMode unchanged.
    /// </summary>
    private void SetReturnMainMode()
    {
        //次のガチャに行く前にガチャに行く前の遷移先を設定しないと
        if (mainSceneManager.returnNagayaMode == MainSceneManager.MAIN_SCENE_MODE.MAIN_MENU)
        {
            GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_MAIN;
        }

        if (mainSceneManager.returnNagayaMode == MainSceneManager.MAIN_SCENE_MODE.SET_UP)
        {
            GameManager.instance.returnMainMode = GameManager.RETURN_MAIN_MODE.NAGAYA_TO_SETUP;
        }
    }

    //右下の小さいボタンを押された時
    public void rightBottomSmallButtonPush()
    {
        switch (mainSceneManager.nowMode)
        {
            // From the menu or setup, the small button opens EQUIPMENT.
            case MainSceneManager.MAIN_SCENE_MODE.MAIN_MENU:
            case MainSceneManager.MAIN_SCENE_MODE.SET_UP:
                nextMode = MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT;
                ModeChange();
                break;
            case MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT:
                GetComponent<MoveSceneButton>().MoveScene();
                break;
            // Unlike the big button, this path does not press the ChangeButton; it re-enables it,
            // refreshes the equipped neko's sprite and goes back to EQUIPMENT.
            case MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT_2:
                //変更ボタンも復旧させる
                FindObjectOfType<ChangeButton>().GetComponent<Button>().interactable = true;

                FindObjectOfType<NowEquipmentNekoSpriteChanger>().ChangeSprite();
                nextMode = MainSceneManager.MAIN_SCENE_MODE.EQUIPMENT;
                ModeChange();
                break;
        }
    }
}
