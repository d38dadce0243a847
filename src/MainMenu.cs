/*
 * Controls the main menu. Awake collects the child Buttons, allows banners, starts a repeating
 * banner-check coroutine and initializes neko parameters. After the tutorial has ended, it also
 * opens the notice panel on the day's first login. Start shows the friend neko object with its
 * sprite when one is coming and hides it otherwise, and each enable refreshes the top ranking
 * score. On Android the back key opens the quit confirmation once; isOpenQuit blocks repeats until
 * CheckQuit clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    private Button[] buttons;

    [SerializeField]
    GameObject checkQuit;
    [SerializeField]
    string twitterURL;
    [System.NonSerialized]
    public bool isOpenQuit;
    [SerializeField, Space(20)]
    GameObject[] CheckActivePanelList;  

    // ランキングの表示
    [SerializeField]
    GameObject RankingTopScore;

    [SerializeField]
    Button ActionButton;

    [SerializeField]
    GameObject noticePanel;

    [SerializeField]
    GameObject FriendNekoObject;

    void Awake()
    {
        // Collected once at Awake, so SetButtonIntreactable only reaches buttons that were
        // children at that moment.
        buttons = this.GetComponentsInChildren<Button>();
        AdfurikunManager.instance.canShowBanner = true;
		// Started by name so OnDisable can stop it with StopCoroutine(string).
		StartCoroutine ("CheckOpenBanner");

        // Runs before the notice check below on every Awake, whatever the tutorial state.
        EquipmentManager.instance.InitializeNekoParam();

        //プレゼント交換チュートリアルが終わっていたら
        if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            CheckOpenNoticePanel();
        }
        
    }
    void Start()
    {
        //はみだし猫がいるか
        if(FriendNekoManager.instance.CheckComingFriendNeko())
        {
            SetActiveFriendNako(true);
            SetFriendNekoSprite();
        }
        else
        {
            SetActiveFriendNako(false);
        }
    }
    void OnEnable()
    {
        // Refreshes the ranking text each time the menu object becomes active.
        UpdateRankingTop();
    }

    public void SetActiveFriendNako(bool isActive)
    {
        FriendNekoObject.SetActive(isActive);
    }

    public void SetFriendNekoSprite()
    {
        Sprite friendNekoSprite = FriendNekoManager.instance.GetFriendNeko();
        // FindChild looks only at direct children, so NekoImage must sit directly under
        // FriendNekoObject; the Image itself can be on it or below it.
        FriendNekoObject.transform.FindChild("NekoImage").GetComponentInChildren<Image>().sprite = friendNekoSprite;
    }
    
    void OnDisable()
    {
        // Stops the banner loop by the same name it was started with; it restarts on the next
        // Awake only.
        StopCoroutine("CheckOpenBanner");
    }

    /// <summary>
    /// 全てのボタンの有効化を行う
    /// </summary>
    /// <param name="interactable">有効化する場合はtrue</param>
    public void SetButtonIntreactable(bool interactable)
    {
        // Applies the same state to every collected button, none excepted.
        foreach (var button in buttons)
        {
            button.interactable = interactable;
        }
    }

	// Update is called once per frame
	void Update () {
        //Updateには生成登録まででいい
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && !isOpenQuit)
        {
            // The quit panel goes on PanelManager's notice stack like other notices.
            PanelManager manager = GameObject.FindObjectOfType<PanelManager>();
            manager.MakeNoticePanel(checkQuit);
            // GetKey stays true while the key is held, so the flag stops a new panel from opening
            // each frame.
            isOpenQuit = true;
            return;
        }
    }

   IEnumerator CheckOpenBanner()
    {
        while(true)
        {
            yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckBanner);
            if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
            {
            }
        }
    }

    bool IsActivePanel()
    {
        for(int i = 0; i < CheckActivePanelList.Length; i++)
        {
            if(CheckActivePanelList[i].activeSelf)
            {
                return true;
            }
        }

        return false;
    }
    public void GoTwitterPage()
    {
        Application.OpenURL(twitterURL);
    }

    public void PushReccomendButton()
    {
        AdfurikunManager.instance.ShowWallAd();
    }

    public void UpdateMovieButton()
    {
        // The action button is visible only while the movie manager allows another play.
        if(AdvertisementMovieManager.instance.OKToPlayMovie())
        {
            ActionButton.gameObject.SetActive(true);
        }
        else
        {
            ActionButton.gameObject.SetActive(false);
        }
    }

    void CheckOpenNoticePanel()
    {
        if(PlayerDataManager.Instance.isTodayLoginFirst)
        {
            PanelManager panelManager = GameObject.FindObjectOfType<PanelManager>();
            // Opened with MakePanel, so it sits under the regular parent. The flag is cleared
            // right after, so the panel opens only once per first login of the day.
            panelManager.MakePanel(noticePanel);
            PlayerDataManager.Instance.isTodayLoginFirst = false;
        }
    }

    public void UpdateRankingTop()
    {
        string ranking = SNSRankng.instance.RankingString;

        // Keeps only the first line of the ranking text: "1200\r\n900" becomes "1200"; text with
        // no line break is used whole.
        if (ranking.IndexOf("\r\n") != -1)
        {
            ranking = ranking.Substring(0, ranking.IndexOf("\r\n"));
        }
        Debug.Log("topScore :" + ranking);
        // long.Parse throws on anything but a plain integer, including an empty string.
        long score = long.Parse(ranking);
        RankingTopScore.GetComponent<ScoreAmountRender>().CreateEffect(score);
    }
    
}
