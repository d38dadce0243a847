/*
 * Switches the main scene between the main menu, setup and two equipment screens by animating UI
 * groups in and out. ModeChangeButton turns off the EventSystem and hides the corner buttons,
 * icons and place image. It records the old and new mode, then lets AnimationStart pick the in and
 * out animations from that pair. SwitchButtonActive later restores the buttons each
 * MainModeChangeButton flag allows, plus the mode's icon and place sprite. On Start,
 * GameManager.returnMainMode can bring the scene straight back to the equipment screen with
 * animations jumped to their end state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainSceneManager : MonoBehaviour
{

    /// <summary>
    /// Order matters: PlaceImageUpdate indexes placeSprite by the enum value, so MAIN_MENU, SET_UP
    /// and EQUIPMENT use sprites 0, 1 and 2.
    /// </summary>
    public enum MAIN_SCENE_MODE
    {
        MAIN_MENU,
        SET_UP,
        EQUIPMENT,
        EQUIPMENT_2,

        NONE
    };

    /// <summary>
    /// nowMode and beforeMode together choose the transition played in AnimationStart.
    /// </summary>
    public MAIN_SCENE_MODE nowMode;
    public MAIN_SCENE_MODE beforeMode;

    //----------------------------UI
    [SerializeField]
    GameObject mainMenuUI;
    [SerializeField]
    GameObject setUpUI;
    [SerializeField]
    GameObject setUpItemPanel;
    [SerializeField]
    GameObject equipmentUI;
    [SerializeField]
    GameObject equipmentNekoPanel;

    public GameObject equipmentAddPanel;

    [SerializeField, Space(15)]
    GameObject leftTopButton;
    [SerializeField]
    GameObject rightBottomGoButton;
    [SerializeField]
    GameObject rightBottomSmallButton;
    [SerializeField]
    GameObject mainPlaceImage;
    [SerializeField]
    Sprite[] placeSprite;


    /// <summary>
    /// Where the equipment screen was entered from, MAIN_MENU or SET_UP. It is set by
    /// AnimationStart and by Start's return path, and is NONE before either runs.
    /// </summary>
    public MAIN_SCENE_MODE returnNagayaMode = MAIN_SCENE_MODE.NONE;
    void ReturnMainSetUP()
    {
        mainMenuUI.SetActive(false);
        equipmentUI.SetActive(true);
        Animator equipmentUIAnimator = equipmentUI.GetComponent<Animator>();
        equipmentUIAnimator.Play("EquipmentScroll@InEnd");
        equipmentUIAnimator.SetBool("isIn", true);

        equipmentNekoPanel.SetActive(true);
        Animator equipmentNekoPanelAnimator = equipmentNekoPanel.GetComponent<Animator>();
        equipmentNekoPanelAnimator.Play("SetUpItemPanel@InEnd");
        equipmentNekoPanelAnimator.SetBool("isIn", true);

        SwitchButtonActive();


        var eventSystem = GameObject.FindObjectOfType<EventSystem>();
        eventSystem.enabled = true;
        PlaceImageUpdate();
    }

    // Use this for initialization
    void Start()
    {

        // ModeChangeButton runs first and starts AnimationStart's transitions from the previous
        // mode; ReturnMainSetUP then forces the end states.
        if (GameManager.instance.returnMainMode == GameManager.RETURN_MAIN_MODE.GACHA_TO_EQUIPMENT)
        {
            ModeChangeButton(MAIN_SCENE_MODE.EQUIPMENT);
            ReturnMainSetUP();
        }
        if (GameManager.instance.returnMainMode == GameManager.RETURN_MAIN_MODE.NAGAYA_TO_SETUP)
        {
            ModeChangeButton(MAIN_SCENE_MODE.EQUIPMENT);
            ReturnMainSetUP();

            // Overwrites what ModeChangeButton recorded, so the scene behaves as if equipment had
            // been entered from setup.
            beforeMode = MAIN_SCENE_MODE.SET_UP;
            returnNagayaMode = MAIN_SCENE_MODE.SET_UP;
        }
    }

    void ChangeAndSaveMode(MAIN_SCENE_MODE nextMode)
    {
        beforeMode = nowMode;
        nowMode = nextMode;
    }

    /// <summary>
    /// Clears both flags so only the flag set next is true; otherwise a panel could hold isIn and
    /// isOut at once.
    /// </summary>
    void AnimationFlagInit(Animator anim)
    {
        anim.SetBool("isIn", false);
        anim.SetBool("isOut", false);
    }

    /// <summary>
    /// Used for both directions, with flagName isIn or isOut deciding. The object is activated
    /// first because an inactive object's Animator does not run.
    /// </summary>
    public void PlayOutAnimation(GameObject obj, string flagName)
    {
        obj.SetActive(true);
        Animator anim = obj.GetComponent<Animator>();
        AnimationFlagInit(anim);
        anim.SetBool(flagName, true);
    }

    public void ModeChangeButton(MAIN_SCENE_MODE nextMode)
    {
        //ボタンを操作不能にする
        var eventSystem = GameObject.FindObjectOfType<EventSystem>();
        // Input stays off until ReturnMainSetUP turns the EventSystem back on. All three
        // MainModeChangeButton isNonActive flags are cleared here, so AnimationStart can set the
        // small button's flag afresh for this transition.
        eventSystem.enabled = false;

        //ボタンを全て非アクティブに
        ButtonActiveFlagInit();
        leftTopButton.SetActive(false);
        rightBottomSmallButton.SetActive(false);
        rightBottomGoButton.SetActive(false);

        GohukuIconNonActive();
        mainPlaceImage.SetActive(false);
        //modeを保存する
        ChangeAndSaveMode(nextMode);
        // The ranking is refreshed before the menu animates in.
        if (nextMode == MAIN_SCENE_MODE.MAIN_MENU)
        {
            var mainMenu = GameObject.FindObjectOfType<MainMenu>();
            mainMenu.UpdateRankingTop();
        }

        //描画処理を行う
        AnimationStart(nextMode);
    }

    /// <summary>
    /// Each branch covers one pair of next and previous mode, and any pair not listed plays
    /// nothing. For example, SET_UP to EQUIPMENT slides the setup UI and item panel out and the
    /// equipment UI in, marks the small button non-active and records SET_UP in returnNagayaMode.
    /// </summary>
    public void AnimationStart(MAIN_SCENE_MODE nextMode)
    {
        if (nextMode == MAIN_SCENE_MODE.MAIN_MENU)
        {

            if (beforeMode == MAIN_SCENE_MODE.SET_UP)
            {
                PlayOutAnimation(setUpUI, "isOut");
                PlayOutAnimation(setUpItemPanel, "isOut");
                PlayOutAnimation(mainMenuUI, "isIn");
            }
            if (beforeMode == MAIN_SCENE_MODE.EQUIPMENT)
            {
                PlayOutAnimation(equipmentUI, "isOut");
                PlayOutAnimation(equipmentNekoPanel, "isOut");

                PlayOutAnimation(mainMenuUI, "isIn");
            }
            if (beforeMode == MAIN_SCENE_MODE.EQUIPMENT_2)
            {
                PlayOutAnimation(equipmentUI, "isOut");
                PlayOutAnimation(equipmentNekoPanel, "isOut");
                PlayOutAnimation(equipmentAddPanel, "isOut");
                PlayOutAnimation(mainMenuUI, "isIn");
            }
        }

        if (nextMode == MAIN_SCENE_MODE.SET_UP)
        {
            if (beforeMode == MAIN_SCENE_MODE.MAIN_MENU)
            {
                PlayOutAnimation(mainMenuUI, "isOut");
                PlayOutAnimation(setUpUI, "isIn");
            }
            if (beforeMode == MAIN_SCENE_MODE.EQUIPMENT)
            {
                PlayOutAnimation(equipmentUI, "isOut");
                PlayOutAnimation(equipmentNekoPanel, "isOut");
                PlayOutAnimation(setUpUI, "isIn");
            }
            if (beforeMode == MAIN_SCENE_MODE.EQUIPMENT_2)
            {
                PlayOutAnimation(equipmentUI, "isOut");
                PlayOutAnimation(equipmentNekoPanel, "isOut");
                PlayOutAnimation(equipmentAddPanel, "isOut");
                PlayOutAnimation(setUpUI, "isIn");
            }

        }
        if (nextMode == MAIN_SCENE_MODE.EQUIPMENT)
        {
            if (beforeMode == MAIN_SCENE_MODE.MAIN_MENU)
            {
                //プレゼント以外は非アクティブ
                var smallButton = rightBottomSmallButton.GetComponent<MainModeChangeButton>();
                // Leaves the small corner button hidden when SwitchButtonActive runs on the
                // equipment screen.
                smallButton.isNonActive = true;

                PlayOutAnimation(mainMenuUI, "isOut");
                PlayOutAnimation(equipmentUI, "isIn");
                returnNagayaMode = MAIN_SCENE_MODE.MAIN_MENU;
            }

            if (beforeMode == MAIN_SCENE_MODE.SET_UP)
            {
                //プレゼント以外は非アクティブ
                var smallButton = rightBottomSmallButton.GetComponent<MainModeChangeButton>();
                smallButton.isNonActive = true;

                PlayOutAnimation(setUpUI, "isOut");
                PlayOutAnimation(setUpItemPanel, "isOut");
                PlayOutAnimation(equipmentUI, "isIn");
                returnNagayaMode = MAIN_SCENE_MODE.SET_UP;
            }

            if (beforeMode == MAIN_SCENE_MODE.EQUIPMENT_2)
            {
                //プレゼント以外は非アクティブ
                var smallButton = rightBottomSmallButton.GetComponent<MainModeChangeButton>();
                smallButton.isNonActive = true;

                // Returning from EQUIPMENT_2 only slides the add panel out; the equipment UI stays
                // where it is.
                PlayOutAnimation(equipmentAddPanel, "isOut");
            }
        }

        if (nextMode == MAIN_SCENE_MODE.EQUIPMENT_2)
        {
            // EQUIPMENT_2 overlays the add panel, whatever the previous mode.
            AnimationFlagOn(equipmentAddPanel, "isIn");
        }
    }


    /// <summary>
    /// Clears all three disable flags but hides the go button.
    /// </summary>
    public void GoToNagayaEquipmentButtonInit()
    {
        ButtonActiveFlagInit();
        rightBottomGoButton.SetActive(false);
    }

    /// <summary>
    /// Shows each corner button whose isNonActive flag is false, then the icon for the current
    /// mode.
    /// </summary>
    public void SwitchButtonActive()
    {
        ChangeButtonActive(leftTopButton);
        ChangeButtonActive(rightBottomGoButton);
        ChangeButtonActive(rightBottomSmallButton);
        ChildIconImageActive();


        // The go button's ChangeButton component is enabled only in EQUIPMENT_2.
        if (nowMode == MAIN_SCENE_MODE.EQUIPMENT_2)
        {
            var changeButton = rightBottomGoButton.GetComponent<ChangeButton>();
            changeButton.enabled = true;
        }
        else
        {
            var changeButton = rightBottomGoButton.GetComponent<ChangeButton>();
            changeButton.enabled = false;
            ChangeButtonActive(rightBottomGoButton);
        }

        mainPlaceImage.SetActive(true);
        PlaceImageUpdate();
    }


    public void PlaceImageUpdate()
    {
        // EQUIPMENT_2 keeps the sprite already shown; any other mode picks
        // placeSprite[(int)nowMode], so EQUIPMENT picks index 2.
        if (nowMode != MAIN_SCENE_MODE.EQUIPMENT_2)
        {
            mainPlaceImage.GetComponent<Image>().sprite = placeSprite[(int)nowMode];
        }
    }


    /// <summary>
    /// Hides both icons, which are looked up by name among direct children; ChildIconImageActive
    /// later shows the one that fits the new mode.
    /// </summary>
    void GohukuIconNonActive()
    {
        Transform nonActiveTransform = rightBottomSmallButton.transform.FindChild("GohukuIcon");
        nonActiveTransform.gameObject.SetActive(false);

        Transform trueActiveGohukuCheck = rightBottomGoButton.transform.FindChild("GohukuCheckIcon");
        trueActiveGohukuCheck.gameObject.SetActive(false);
    }

    void ChildIconImageActive()
    {
        // MAIN_MENU and SET_UP show the bag icon on the small button, EQUIPMENT shows the check
        // icon on the go button, and EQUIPMENT_2 shows neither.
        switch (nowMode)
        {
            case MAIN_SCENE_MODE.MAIN_MENU:
            case MAIN_SCENE_MODE.SET_UP:
                //袋アイコンを表示
                Transform trueActiveTransform = rightBottomSmallButton.transform.FindChild("GohukuIcon");
                trueActiveTransform.gameObject.SetActive(true);
                break;
            case MAIN_SCENE_MODE.EQUIPMENT:
                Transform trueActiveGohukuCheck = rightBottomGoButton.transform.FindChild("GohukuCheckIcon");
                trueActiveGohukuCheck.gameObject.SetActive(true);
                break;
        }
    }


    /// <summary>
    /// Only ever activates: a button flagged non-active keeps the hidden state ModeChangeButton
    /// gave it.
    /// </summary>
    public void ChangeButtonActive(GameObject obj)
    {
        MainModeChangeButton modeChangeButton = obj.GetComponent<MainModeChangeButton>();
        if (modeChangeButton.isNonActive == false)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Each of the three corner buttons needs a MainModeChangeButton component.
    /// </summary>
    public void ButtonActiveFlagInit()
    {
        leftTopButton.GetComponent<MainModeChangeButton>().isNonActive = false;
        rightBottomGoButton.GetComponent<MainModeChangeButton>().isNonActive = false;
        rightBottomSmallButton.GetComponent<MainModeChangeButton>().isNonActive = false;
    }


    /// <summary>
    /// Same activate, reset and set sequence as PlayOutAnimation, fixed to the setup item panel.
    /// </summary>
    public void ItemPanelIn(string flagName)
    {
        setUpItemPanel.SetActive(true);
        Animator anim = setUpItemPanel.GetComponent<Animator>();
        AnimationFlagInit(anim);
        anim.SetBool(flagName, true);
    }

    /// <summary>
    /// Same sequence again, fixed to the equipment neko panel.
    /// </summary>
    public void NekoPanelMoveStart(string flagName)
    {
        equipmentNekoPanel.SetActive(true);
        Animator anim = equipmentNekoPanel.GetComponent<Animator>();
        AnimationFlagInit(anim);
        anim.SetBool(flagName, true);
    }

    /// <summary>
    /// Same steps as PlayOutAnimation for any object; AnimationStart uses it for the add panel.
    /// </summary>
    public void AnimationFlagOn(GameObject obj, string flagName)
    {
        obj.SetActive(true);
        Animator anim = obj.GetComponent<Animator>();
        AnimationFlagInit(anim);
        anim.SetBool(flagName, true);
    }


    // Update is called once per frame
    void Update()
    {
    }
}
