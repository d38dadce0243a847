/*
 * Drives the main menu. On Start it finds the scene's PanelManager and opens the tutorial panel
 * that matches GameManager's tutorial state. After the tutorial it also shows the daily bonus
 * panel if the current daily mission was just cleared. SetBestScore fills the score, fish and
 * distance displays through ScoreAmountRender and shows the costume worn for the best score.
 * Coroutines delay panel creation so that tutorial panels appear a set time after a transition.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// メインメニューのレイアウトを管理するクラス
/// </summary>
public class MainMenuManager : MonoBehaviour {

    [SerializeField] Text starStockText;

    /// <summary>
    /// タイトル部分の最高得点
    /// </summary>
    [SerializeField] Text bestScoreText;

    /// <summary>
    /// おさかなの最高得点
    /// </summary>
    [SerializeField] Text bestScoreText2;

    /// <summary>
    /// おさかなの最高得点(𡸴コンバージョン前)
    /// </summary>
    [SerializeField] Text bestFishText;

    /// <summary>
    /// 距離の最高値(𡸴コンバージョン前)
    /// </summary>
    [SerializeField] Text bestDistanceText;

    /// <summary>
    /// 現在のバージョン
    /// </summary>
    [SerializeField] Text nowVersionText;

    /// <summary>
    /// タイトル部分の最高得点オブジェクト(スコアマスタで色々と画像切り替えしているやつ)
    /// </summary>
    [SerializeField] GameObject bestScoreNumber;

    [SerializeField] GameObject bestFishNumber;
    [SerializeField] GameObject bestDistanceNumber;

    /// <summary>
    /// 使用服の画像
    /// </summary>
    [SerializeField] Image UseNekoImage;

    /// <summary>
    /// チュートリアル用に生成するパネル
    /// </summary>
    [SerializeField]
    [Space(10.0f)]
    GameObject tutorialPresentPanelPrefab;
    /// <summary>
    /// チュートリアル用に生成するパネル
    /// </summary>
    [Space(15.0f)]
    [SerializeField]
    GameObject tutorialEquipmentPanelPrefab;
    /// <summary>
    /// チュートリアル用に生成するパネル２
    /// </summary>
    [SerializeField]
    public GameObject tutorialEquipmentPanelPrefab3;
    /// <summary>
    /// チュートリアル用に生成するパネル3
    /// </summary>
    [SerializeField]
    public GameObject tutorialEquipmentPanelPrefab5;
    /// <summary>
    /// チュートリアル用に生成するパネル4
    /// </summary>
    [SerializeField]
    public GameObject tutorialEquipmentPanelPrefab6_7;
    /// <summary>
    /// パネル6の×ボタンで開くPrefab
    /// </summary>
    [Tooltip("パネル6の×ボタンで開くPrefab")]
    [SerializeField]
    public GameObject tutorialPanel7Prefab;
    /// <summary>
    /// 長屋に移動するときに開くPrefab
    /// </summary>
    [Tooltip("長屋に移動するときに開くPrefab")]
    [SerializeField]
    public GameObject tutorialPanel9Prefab;
    /// <summary>
    /// チュートリアルの終わりを表すパネル
    /// </summary>
    [Space(15.0f)]
    [SerializeField]
    GameObject tutorialEndPanel;
	/// <summary>
	/// モード遷移時に生成する透明なパネル
	/// </summary>
	[SerializeField]
	[Tooltip("モード遷移時に生成する透明なパネルPrefab")]
	public GameObject stealthPanelPrefab;

	/// <summary>
	/// チュートリアルのプレゼントの中に生成されるデータの情報
	/// </summary>
	[Space(15.0f)]
	[SerializeField]
	PresentData tutorialPresentData;

    [SerializeField]
    GameObject getDailyBonusPanelPrefab;

	SaveManager saveManager;
    PanelManager panelmanager;

	/// <summary>
	/// チュートリアル開始時にプレゼントが獲得できるモードに遷移したことを伝えるパネルを生成するまでの時間
	/// </summary>
	[Space(15.0f)]
	[SerializeField]
	float tutorialStartPanelMakeTime = 1.0f;

	/// <summary>
	/// 猫服着替えイベント発生後に生成するイベント説明パネルの生成時間まで時間
	/// </summary>
	[Space(15.0f)]
	[SerializeField]
	float nagayaTutorialMakeTime = 0.7f;
	// Use this for initialization
	void Start ()
    {
        // This must run before MainMenuTutorialPanelOpen, which uses panelmanager.
        panelmanager = FindObjectOfType<PanelManager>();

		MainMenuTutorialPanelOpen();

        // During the tutorial the daily bonus check is skipped, so a cleared mission's flag stays
        // set until a later Start after completion.
        if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            ClearDailyMissionPanelOpen();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetBestScore()
    {
        bestScoreNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiScore);
        bestFishNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiFish);
        bestDistanceNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiDistance);

        string key = PlayerDataManager.Instance.hiScoreEquipKey;
        // An empty key means no costume is recorded, so the image is hidden and the equipment
        // lookup is skipped.
        if(key.Equals(string.Empty))
        {
            UseNekoImage.gameObject.SetActive(false);
            return;
        }

        EquipmentData data = EquipmentDataManager.Instance.GetEquipmentData(key);
        UseNekoImage.sprite = data.RunSprite;

        UseNekoImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// タッチできないようにする
    /// </summary>
    void EventSystemSwitch(bool isActive)
    {
        // Turning the scene's EventSystem off blocks all UI input at once, and turning it on
        // restores it.
        UnityEngine.EventSystems.EventSystem system = FindObjectOfType<UnityEngine.EventSystems.EventSystem>();
        system.enabled = isActive;
    }

    /// <summary>
    /// チュートリアルスタートのパネル生成コルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator MakeStartTutorialPanel()
    {
       // The transparent panel made in MAIN_PRESENT stays up during this wait, 1.0 s by default.
       // Afterwards destroyPanel runs and the present tutorial panel is created.
       yield return new WaitForSeconds(tutorialStartPanelMakeTime);
        panelmanager.destroyPanel();
        panelmanager.MakeNoticePanel(tutorialPresentPanelPrefab);
    }

	/// <summary>
	/// メインメニューでのチュートリアルのパネルを出す
	/// </summary>
	void MainMenuTutorialPanelOpen()
	{
		// States without a case, such as OPENING or TUTORIAL_END, open no tutorial panel.
		GameManager.TUTORIAL_STATE state = GameManager.instance.tutorialState;
		switch (state)
		{
			//プレゼント獲得時のチュートリアル
			case GameManager.TUTORIAL_STATE.MAIN_PRESENT:
				// The transparent panel appears at once, and the coroutine adds the tutorial panel
				// after the delay.
				panelmanager.MakeNoticePanel(stealthPanelPrefab);
                    
                StartCoroutine(MakeStartTutorialPanel());

				//おさかなを10匹獲得できるプレゼントを入れる
				tutorialPresentData.presentDate = DateTime.Today;
				// The present is dated today and placed at the front of PresentStock. SavePresent
				// writes only at TUTORIAL_END, so this present is kept in memory and not saved
				// yet. Each Start in this state inserts the same PresentData object again.
				PresentStock.instance.AddPresent(tutorialPresentData);
				break;

			//猫服パネルセレクト後のチュートリアル
			case GameManager.TUTORIAL_STATE.EQUIPMENT:
				panelmanager.MakeNoticePanel(tutorialEquipmentPanelPrefab);

				break;
			//チュートリアル終了
			case GameManager.TUTORIAL_STATE.FREERUN_END:
				panelmanager.MakeNoticePanel(tutorialEndPanel);

				break;

		}
	}

    void ClearDailyMissionPanelOpen()
    {
        DailyMissionManager dailyMission = DailyMissionManager.instance;

        // Mission numbers start at 1, so mission 1 maps to isClearNow[0]. A value of 0 gives -1
        // and means there is nothing to check.
        int index = dailyMission.nowMissionNum - 1;

        if(index < 0)
        {
            return;
        }

        if ( dailyMission.isClearNow[index] )
        {
            panelmanager.MakeNoticePanel( getDailyBonusPanelPrefab );
            // Resetting the flag after the panel is shown makes the bonus panel appear once per
            // clear, not on every return to the menu.
            dailyMission.isClearNow[index] = false;
        }
    }

    /// <summary>
    /// Unitychanのチュートリアル用に使うボタンの動作
    /// </summary>
    public void ExecuteTrade()
    {
        //交換ボタンを走らせなければいけないので
        TradeItemPanel trade = FindObjectOfType<TradeItemPanel>();
        // Delegates to whichever TradeItemPanel is in the scene, looked up at call time.
        trade.ExecuteTrade();

    }


    /// <summary>
    /// 長屋でのチュートリアルパネルを指定秒後に生成する
    /// </summary>
    /// <param name="makePrefab"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator WaitMakePanel( GameObject makePrefab,float time)
    {
        yield return new WaitForSeconds(time);

        // Looked up after the wait instead of using the cached panelmanager, so the manager
        // present when the delay ends receives the panel.
        PanelManager manager = FindObjectOfType<PanelManager>();
        manager.MakeNoticePanel( makePrefab );
    }

    public void MakeTutorialNorticePanel( GameObject prefab)
    {
        // The delay is nagayaTutorialMakeTime (0.7 s by default). Each call starts its own
        // coroutine and makes its own panel.
        StartCoroutine(WaitMakePanel(prefab,nagayaTutorialMakeTime));
    }
}
