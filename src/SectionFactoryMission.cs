/*
 * Mission variant that loads sectionNameList in order, one entry per ended section. It publishes
 * the list length to RunGameManager as the stage's section maximum.
 */
using UnityEngine;

public class SectionFactoryMission : SectionFactory {

    protected override void Start()
    {
        stageManager = FindObjectOfType<StageManager>();

        RunGameManager.instance.StageSectionMax = sectionNameList.Length;
    }

    protected override void MakeSection()
    {

        int sectionIndex = stageManager.sectionEndNum;
        Debug.Log("ステージ" + sectionNameList[sectionIndex] + "を読み込みます");

        GameManager.instance.LoadSceneAddAsync(sectionNameList[sectionIndex]);

    }
}
