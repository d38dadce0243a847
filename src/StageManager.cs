/*
 * Tracks the running stage: its scroll speed, the chain of active sections and how many sections
 * have ended. Sections register through AddNewActiveSection and are placed after the last one.
 * Removing a section counts it as ended. Outside the tutorial each count can end a bonus stage,
 * raise the speed level with UI and effects, advance the SectionFactory's mode and toggle between
 * city and grass field.
 */
using UnityEngine;

using System.Collections.Generic;

public class StageManager : MonoBehaviour {

    [SerializeField] private float stageLevelAddSpeed;
    [SerializeField] private int freeRunStageLevel;
    [SerializeField] private int freerunLevelMax = 5;
    /// <summary>
    /// Must be nonzero, since IncreaseSectionEndNum takes the section count modulo it.
    /// </summary>
    [SerializeField] private int StageSpeedUpSectionNum;

    public int sectionEndNum;
    /// <summary>
    /// Period for both the SectionFactory mode step and the stage toggle. With 10, both happen at
    /// 10, 20, 30 and so on.
    /// </summary>
    public int StageModeChangeSectionNum = 10;
    private List<StageSection> activeSectionList;
    public float defaultSpeed;
    public float nowSpeed;
    public float nowSpeedStock;

    public STAGE stage;

    public enum STAGE
    {
        CITY,
        GRASS_FIELD
    };

    public bool nearChageComplete;
    public bool farFirstChangeEnd;
    public bool farChangeComplete;

    [Space(15)]
    public int bonusSectionEndNum;
    public int bonusStageSectionMax = 3;

    [Space(15)]
    [SerializeField]
    private GameObject speedUpUI;
    [SerializeField]
    private Vector3 speedUpUIPosition;

    [SerializeField]
    private GameObject speedUpEffect;
    [SerializeField]
    private Vector3 speedUpEffectPosition;

    private SectionFactory sectionFactory;

    private static StageManager _instance = null;
    public static StageManager instance
    {
        get
        {
            return _instance;
        }
    }

    public bool isSectionFactoryStart
    {
        get;
        set;
    }

    public bool conectionComplete
    {
        get;
        set;
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        isSectionFactoryStart = false;
        conectionComplete = false;
        nowSpeed = defaultSpeed;
        nowSpeedStock = nowSpeed;

        activeSectionList = new List<StageSection>();
    }

    void Start()
    {
        sectionFactory = FindObjectOfType<SectionFactory>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
        }
    }

    private void FreeRunChangeStage()
    {
        if (sectionEndNum % StageModeChangeSectionNum == 0)
        {
            if (stage == STAGE.CITY)
            {
                stage = STAGE.GRASS_FIELD;
                // The return stops the next check from switching straight back in the same call.
                return;
            }

            if (stage == STAGE.GRASS_FIELD)
            {
                stage = STAGE.CITY;
                return;
            }
        }
    }

    public void AddNewActiveSection(StageSection newSection)
    {
        if (activeSectionList.Count > 0)
        {
            // Only the newest section is the anchor, so sections must register in the order they
            // should appear.
            StageSection.ConnectSection(activeSectionList[activeSectionList.Count - 1], newSection);
        }

        activeSectionList.Add(newSection);
    }

    public void RemoveSection(StageSection section)
    {
        activeSectionList.Remove(section);
        Destroy(section.gameObject);

        // Every removal counts as an ended section, which is what advances mode, speed and stage.
        IncreaseSectionEndNum();
    }

    public void RemoveStageObject(StageObject stageObject)
    {
        if (stageObject != null)
        {
            Destroy(stageObject.gameObject);
        }
    }

    public void IncreaseSectionEndNum()
    {
        sectionEndNum++;

        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            if (sectionFactory.isBonusStage)
            {
                bonusSectionEndNum++;
                // With bonusStageSectionMax 3, the third section ended during a bonus stage resets
                // the counter and calls EndBonusWhiteOut.
                if (bonusSectionEndNum == bonusStageSectionMax)
                {
                    bonusSectionEndNum = 0;
                    RunGameManager.instance.EndBonusWhiteOut();
                }
            }

            // Speed rises by stageLevelAddSpeed every StageSpeedUpSectionNum sections, and
            // level-ups stop once freeRunStageLevel reaches freerunLevelMax.
            if (sectionEndNum % StageSpeedUpSectionNum == 0 && freeRunStageLevel < freerunLevelMax)
            {
                freeRunStageLevel++;
                nowSpeed += stageLevelAddSpeed;

                //リザルトで得られるスコアの倍率を増やす
                RunGameManager.instance.scoreManager.SpeedUpRateLevelUp();

                CreateSpeedUpUIObject();
                CreateSpeedUpEffectObject(speedUpEffect, speedUpEffectPosition, "SpeedUpEffectCanvas");

                //カワらバン出現量を増やす
                if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
                {
                    RunGameManager.instance.kawarabanMaker.LevelUpAddValue();
                }
            }

            if (sectionEndNum % StageModeChangeSectionNum == 0)
            {
                sectionFactory.SectionModeUpdate();
            }

            FreeRunChangeStage();
        }
    }

    public int GetSectionEndNum()
    {
        return sectionEndNum;
    }

    private void CreateSpeedUpUIObject()
    {
        GameObject obj = Instantiate(speedUpUI);
        // Assigning parent keeps the world transform, so local position and scale are set
        // afterwards. A GameObject named RunGameUI must exist.
        obj.transform.parent = GameObject.Find("RunGameUI").transform;
        RectTransform objRect = obj.GetComponent<RectTransform>();
        
        objRect.localPosition = speedUpUIPosition;
        objRect.localScale = new Vector3(1f, 1f, 1f);
    }

    private void CreateSpeedUpEffectObject(GameObject makeObj, Vector3 pos, string parentName)
    {
        GameObject obj = Instantiate(makeObj);
        // parentName must name an existing GameObject, or Find returns null and the parent access
        // throws.
        obj.transform.parent = GameObject.Find(parentName).transform;
        RectTransform objRect = obj.GetComponent<RectTransform>();

        objRect.localPosition = pos;
        objRect.localScale = new Vector3(1f, 1f, 1f);
    }
}
