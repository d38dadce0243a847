/*
 * Chooses and additively loads the next stage section scene. Outside the tutorial, LoadNewSection
 * picks a rainbow-fish section at fixed counts or a bonus section while isBonusStage is set.
 * Otherwise it leaves the choice to MakeSection, which uses makeMode. StageManager calls
 * SectionModeUpdate periodically, cycling NORMAL, MIDDLE and HARD. After each HARD phase the
 * normal pool moves to the next block of sectionNameList.
 */
using UnityEngine;

public class SectionFactory : MonoBehaviour {

    enum SECTION_MAKE_MODE
    {
        NORMAL,
        MIDDLE,
        HARD
    };

    [SerializeField]
    private SECTION_MAKE_MODE makeMode;

    /// <summary>
    /// Size of each block of sectionNameList; modeEndNum selects which block the normal pick draws
    /// from.
    /// </summary>
    [SerializeField]
    private int oneModeSectionEndNum = 20;

    [SerializeField]
    private int modeEndNum;

    [SerializeField]
    protected string[] sectionNameList;
    [SerializeField]
    private string[] hardSectionNameList;
    [SerializeField]
    private string[] rainbowFishsectionList;
    [SerializeField]
    protected string[] bonusSectionNameList;

    [Space(15)]
    public bool isBonusStage;

    protected StageManager stageManager;

    /// <summary>
    /// Counts only the normal list.
    /// </summary>
    public int allSectionCount
    {
        get
        {
            return sectionNameList.Length;
        }
    }

    // Use this for initialization
    protected virtual void Start ()
    {
        stageManager = FindObjectOfType<StageManager>();
	}

    public void SectionModeUpdate()
    {
        switch(makeMode)
        {
            case SECTION_MAKE_MODE.NORMAL:
                makeMode = SECTION_MAKE_MODE.MIDDLE;
                break;
            case SECTION_MAKE_MODE.MIDDLE:
                makeMode = SECTION_MAKE_MODE.HARD;
                break;
            case SECTION_MAKE_MODE.HARD:
                makeMode = SECTION_MAKE_MODE.NORMAL;
                modeEndNum++;

                // Wraps the block index. With 60 names and blocks of 20, (60+1)/20 = 3, so
                // modeEndNum runs 0, 1, 2 and resets instead of reaching 3.
                if ((sectionNameList.Length+1) / oneModeSectionEndNum == modeEndNum)
                {
                    modeEndNum = 0;
                }
                break;
        }
    }

    protected virtual void MakeSection()
    {
        int sectionIndex = 0;
        switch (makeMode)
        {
            case SECTION_MAKE_MODE.NORMAL:
                if (!IsStartSection())
                {
                    // Integer Random.Range excludes the maximum, so block 1 of size 20 yields
                    // indices 20 to 39.
                    sectionIndex = Random.Range(oneModeSectionEndNum * modeEndNum , oneModeSectionEndNum * modeEndNum + oneModeSectionEndNum);
                    GameManager.instance.LoadSceneAddAsync(sectionNameList[sectionIndex]);
                }
                break;
            case SECTION_MAKE_MODE.MIDDLE:
                float randomSelect = Random.value;

                // One draw decides both branches, giving an even split between the current normal
                // block and the hard list.
                if (randomSelect <= 0.5f)
                {
                    sectionIndex = Random.Range(oneModeSectionEndNum * modeEndNum, oneModeSectionEndNum * modeEndNum + oneModeSectionEndNum);
                    GameManager.instance.LoadSceneAddAsync(sectionNameList[sectionIndex]);
                }

                if(randomSelect > 0.5f)
                {
                    sectionIndex = Random.Range(0, hardSectionNameList.Length);
                    GameManager.instance.LoadSceneAddAsync(hardSectionNameList[sectionIndex]);
                }
                break;
            case SECTION_MAKE_MODE.HARD:
                sectionIndex = Random.Range(0, hardSectionNameList.Length);
                GameManager.instance.LoadSceneAddAsync(hardSectionNameList[sectionIndex]);
                break;
        }

        // Set after every MakeSection call, whichever list was used.
        stageManager.isSectionFactoryStart = true;
    }

    private bool IsStartSection()
    {
        bool result;

        // The assignment inside the condition records whether fewer than five sections have ended.
        // With blocks of 20, these opening sections come from indices 0 to 4.
        if(result = stageManager.sectionEndNum < 5)
        {
            int sectionIndex = Random.Range(0, oneModeSectionEndNum / 4);
            GameManager.instance.LoadSceneAddAsync(sectionNameList[sectionIndex]);
        }

        return result;
    }

    //次のシーンをロードする関数
    public void LoadNewSection()
    {
        Debug.Log("新しいセクションを追加します");

        //チュートリアル以外の設定 
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            //次のセクションが何になるのか判別してロードする
            if (!isBonusStage)
            {
                //通常セクションの表示
                if (RainbowSectionCheck(stageManager.sectionEndNum))
                {
                    // Rainbow sections replace the normal pick once five sections have ended, then
                    // at 21, 41, 61 and so on.
                    int sectionIndex = Random.Range(0, rainbowFishsectionList.Length);
                    GameManager.instance.LoadSceneAddAsync(rainbowFishsectionList[sectionIndex]);
                    return;
                }
                else if (!RainbowSectionCheck(stageManager.sectionEndNum))
                {
                    MakeSection();
                    return;
                }
            }

            //ボーナスセクションの表示
            if (isBonusStage)
            {
                int sectionIndex = Random.Range(0, bonusSectionNameList.Length);
                GameManager.instance.LoadSceneAddAsync(bonusSectionNameList[sectionIndex]);
                return;
            }
        }

        //チュートリアルの設定 
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            // In the tutorial, bonus and rainbow choices are skipped and MakeSection decides
            // alone.
            MakeSection();
        }
    }

    public void LoadMissionSection()
    {
        Debug.Log("（ミッション）新しいセクションを追加します");
        // Indexes by the ended-section count and prefixes "Section" to the stored name, so
        // sectionEndNum must stay below the list length.
        GameManager.instance.LoadSceneAddAsync("Section" + sectionNameList[stageManager.sectionEndNum]);
    }

    private bool RainbowSectionCheck(int sectionEndNum)
    {
        bool check = false;

        if(sectionEndNum == 5)
        {
            check = true;
        }

        // Matches 21, 41, 61 and so on; the > 20 test excludes 1.
        if(sectionEndNum % 20 == 1 && sectionEndNum > 20)
        {
            check = true;
        }
        return check;
    }
}
