/*
 * Keeps a stack of open UI panels as a doubly linked list through each panel's MenuPanel prev and
 * next links, with _nowOpenPanel on top and _mostDeepPanel at the bottom. Each Make method puts a
 * prefab under the regular or notice parent and links it on top. It then greys the menu button,
 * swaps the left button's sprite and updates the banner. destroyPanel pops the top panel, while
 * destroyTradePanel unlinks the trade panel from any position. The banner shows only while the top
 * panel carries an EtcPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour {

    /// <summary>
    /// RESULT leaves the menu button alone in both directions, and only MAIN touches the left
    /// button.
    /// </summary>
    public enum SCENE_STATE
    {
        MAIN,
        CAPSULE,
        RESULT
    }
    [SerializeField]
    SCENE_STATE state;
    //現在開かれているパネルの参照
    GameObject _nowOpenPanel;

    /// <summary>
    /// Read-only; changed only by the Make and destroy methods.
    /// </summary>
    public GameObject nowOpenPanel
    {
        get { return _nowOpenPanel; }
    }

    //メニューリストの一番下を表す。メニューが開かれる場所
    GameObject _mostDeepPanel;

    [SerializeField]
    GameObject parentObject;

    [SerializeField]
    GameObject noticePanelParent;
    //panelの制作
    [SerializeField,Space(10)]
    GameObject leftTopButton;
    [SerializeField]
    GameObject rightTopButton;
    [SerializeField]
    Sprite leftTopButtonChangeSprite;
    [SerializeField]
    GameObject fishEmptyPanelPrefab;
    [SerializeField]
    GameObject OneGetExplainPrefab;
    [SerializeField]
    GameObject GetDonyatsuPrefab;
    [SerializeField]
    GameObject heartEmptyPrefab;
    [SerializeField]
    GameObject checkBuyDonyatsuPrefab;

    /// <summary>
    /// Holds the trade panel instance. MakeTradePanel destroys whatever this refers to before
    /// creating another, so an inspector value counts as an open trade panel.
    /// </summary>
    [SerializeField]
    GameObject tradePanel;

    /// <summary>
    /// 生成するパネルを入れる
    /// </summary>
    /// <param name="prefab"></param>
    public void MakePanel(GameObject prefab)
    {
        // Regular and notice panels differ only in their parent; both join the same stack.
        GameObject tempPanel = Instantiate(prefab);
        // SetParent with false keeps the prefab's local layout instead of its world position.
        tempPanel.transform.SetParent(parentObject.transform, false);

        //最初のパネルの場合はmostDeepPanelを切り替える
        if(_nowOpenPanel == null)
        {
            // A panel opened onto an empty stack becomes the bottom.
            _mostDeepPanel = tempPanel;
        }

        // Linking comes before BannerUpdate, which reads the new top panel.
        PanelDataSet(tempPanel);
        ButtonUpdateToOpen();
        BannerUpdate();
    }

    /// <summary>
    /// Same as MakePanel except the parent is noticePanelParent.
    /// </summary>
    public void MakeNoticePanel(GameObject prefab)
    {
        GameObject tempPanel = Instantiate(prefab);
        tempPanel.transform.SetParent(noticePanelParent.transform, false);

        //最初のパネルの場合はmostDeepPanelを切り替える
        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = tempPanel;
        }

        PanelDataSet(tempPanel);
        ButtonUpdateToOpen();
        BannerUpdate();
    }

    /// <summary>
    /// 交換パネルを作る(もし交換が開かれていたら消してから作る)
    /// </summary>
    /// <param name="prefab"></param>
    public void MakeTradePanel(GameObject prefab)
    {

        // Keeps at most one trade panel alive.
        if(tradePanel != null)
        {
            destroyTradePanel();
        }
        GameObject tempPanel = Instantiate(prefab);
        tempPanel.transform.SetParent(parentObject.transform, false);

        //最初のパネルの場合はmostDeepPanelを切り替える
        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = tempPanel;
        }

        tradePanel = tempPanel;

        PanelDataSet(tempPanel);
        ButtonUpdateToOpen();
        BannerUpdate();
    }

    /// <summary>
    /// Links obj above the current top: the old top's next points to obj and obj's prev to the old
    /// top. For example, stacking C on A&lt;-&gt;B gives A&lt;-&gt;B&lt;-&gt;C with C on top. The
    /// prefab needs a MenuPanel component.
    /// </summary>
    void PanelDataSet (GameObject obj)
    {
        MenuPanel menu = obj.GetComponent<MenuPanel>();

        if (_nowOpenPanel != null)
        {
            MenuPanel nowOpenMenu = _nowOpenPanel.GetComponent<MenuPanel>();
            nowOpenMenu.next = menu;
            menu.prev = nowOpenMenu;
        }
        else
        {
            // A bottom panel gets prev null, which destroyPanel uses to detect the last panel.
            menu.prev = null;
        }

        // エラー
        if(menu == null)
        {
            Debug.Log("nextPanelがありません");
        }

        //現在開かれているパネルを登録する
        _nowOpenPanel = obj;
    }


    /// <summary>
    /// Pops the top panel; it needs a panel to be open.
    /// </summary>
    public void destroyPanel()
    {

        //現在表示しているパネルを格納する
        GameObject obj = _nowOpenPanel;
        MenuPanel objmenu = obj.GetComponent<MenuPanel>();

        //一番最初のパネルの場合はprevが無いので、現在開かれているパネルをnullにする
        if(objmenu.prev == null)
        {
            // The last panel is closing, so the stack becomes empty.
            _nowOpenPanel = null;
        }
        //次に開かれているパネルを格納する
        else
        {
            // The panel below becomes the top; its next link is not changed here.
            _nowOpenPanel = objmenu.prev.gameObject;
        }
        // _nowOpenPanel has already moved, so the button and banner updates see the panel below.
        Destroy(obj);
        ButtonUpdateToClose();
        BannerUpdate();
    }

    /// <summary>
    /// Removes the trade panel wherever it sits in the stack, relinking its neighbours.
    /// </summary>
    public void destroyTradePanel()
    {
        //現在表示しているパネルを格納する
        GameObject obj = tradePanel;
        MenuPanel objmenu = obj.GetComponent<MenuPanel>();
        //1つしか出てない場合はnullを入れる
        if (objmenu.prev == null && objmenu.next == null)
        {
            // Alone on the stack, so it is both top and bottom and the stack empties. This case is
            // checked first.
            _nowOpenPanel = null;
            _mostDeepPanel = null;
        }
        //後ろのマップを操作していない場合
        else if (_mostDeepPanel == tradePanel)
        {
            // At the bottom: the panel above becomes the bottom and loses its link down.
            _mostDeepPanel = objmenu.next.gameObject;
            objmenu.next.prev = objmenu.prev;
        }
        else if(_nowOpenPanel == tradePanel)
        {
            // On top: the panel below becomes the top and its next skips the removed panel.
            _nowOpenPanel = objmenu.prev.gameObject;
            objmenu.prev.next = objmenu.next;
        }
        else
        {
            // In the middle: its neighbours are linked to each other, so A<->T<->B becomes A<->B.
            if (objmenu.prev != null)
            {
                objmenu.prev.next = objmenu.next;
            }
            if (objmenu.next != null)
            {
                objmenu.next.prev = objmenu.prev;
            }
        }

        Destroy(tradePanel);
        ButtonUpdateToClose();
        BannerUpdate();
    }
     /// <summary>
     /// True while any panel is on the stack.
     /// </summary>
     public bool PanelOpenCheck()
    {
        bool isOpen = false;
        if(_nowOpenPanel != null)
        {
            isOpen = true;
        }
        return isOpen;
    }

    public void ButtonUpdateToOpen()
    {
        Debug.Log("メニューボタンInteractable[OFF]");
        // Braceless ifs: each guards only the line after it.
        if(state != SCENE_STATE.RESULT)
        rightTopButton.GetComponent<Button>().interactable = false;
        if(state == SCENE_STATE.MAIN)
        leftTopButton.GetComponent<Image>().sprite = leftTopButtonChangeSprite;
    }

    public void ButtonUpdateToClose()
    {
        if (!PanelOpenCheck())
        {
            // The menu button comes back only once the stack is empty, and not during the
            // capsule-toy or equipment tutorial steps or in the result scene.
            if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.CAPSULE_TOY_START && GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.EQUIPMENT && state != SCENE_STATE.RESULT)
            {
                Debug.Log("メニューボタンInteractable[ON]");
                Button menuButton = rightTopButton.GetComponent<Button>();
                menuButton.interactable = true;
            }
            if (state == SCENE_STATE.MAIN)
                leftTopButton.GetComponent<MainModeChangeButton>().SpriteUpdate();
        }
    }

    IEnumerator OnRightTopButton()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("メニューボタンInteractable[ON]");
        Button menuButton = rightTopButton.GetComponent<Button>();
        menuButton.interactable = true;
    }

    /// <summary>
    /// おさかなが足りなかった時のパネルを作る
    /// </summary>
    public void MakeFishEmptyPanel()
    {
        MakeNoticePanel(fishEmptyPanelPrefab);
    }

    /// <summary>
    /// 獲得の説明パネルを製作
    /// </summary>
    /// <param name="parent"></param>
    public void MakeOneGetExplainPanel(PresentObject parent)
    {
        // Same open sequence as MakeNoticePanel, then passes the present data to the new panel's
        // OneGetExplainPanel.
        GameObject tempPanel = Instantiate(OneGetExplainPrefab);
        tempPanel.transform.SetParent(noticePanelParent.transform, false);

        //最初のパネルの場合はmostDeepPanelを切り替える
        if (_nowOpenPanel == null)
        {
            _mostDeepPanel = tempPanel;
        }

        PanelDataSet(tempPanel);
        ButtonUpdateToOpen();
        BannerUpdate();

        OneGetExplainPanel panel = tempPanel.GetComponent<OneGetExplainPanel>();
        panel.SetPresentData(parent);

    }

    /// <summary>
    /// どーにゃつ獲得パネルを製作
    /// </summary>
    public void MakeDonyatsuPanel()
    {
        MakeNoticePanel(GetDonyatsuPrefab);
    }

    public void MakeHeartEmptyPanel()
    {
        MakeNoticePanel(heartEmptyPrefab);
    }

    /// <summary>
    /// どーにゃつ購入確認パネルを製作
    /// </summary>
    public void MakeCheckDonyatsuPanel(int donyatsuCount, int requireYen, string purchaseKey)
    {
        MakeNoticePanel(checkBuyDonyatsuPrefab);
        // After MakeNoticePanel the new panel is _nowOpenPanel, so it can be filled in directly.
        _nowOpenPanel.GetComponent<CheckBuyDonyatsuPanel>().SetUpPanel(donyatsuCount, requireYen, purchaseKey);
    }


    /// <summary>
    /// Called after every open and close, so the banner follows the current top panel.
    /// </summary>
    void BannerUpdate()
    {
        if (CheckShowBanner())
        {
            Debug.Log("バナー開けます");
            AdfurikunManager.instance.ShowBannerAd(0);
        }
        else
        {
            Debug.Log("バナーを閉じます");
            AdfurikunManager.instance.HideBannerAd(0);
        }
    }
    /// <summary>
    /// False for an empty stack or a top panel without EtcPanel; panels lower in the stack do not
    /// count.
    /// </summary>
    bool CheckShowBanner()
    {
        if (_nowOpenPanel == null)
            return false;

        else if (_nowOpenPanel.GetComponent<EtcPanel>() == null)
            return false;

        return true;
    }

}
