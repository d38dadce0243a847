using UnityEngine;

public class SectionFactoryMission : SectionFactory {

    protected override void Start()
    {
        stageManager = FindObjectOfType<StageManager>();

        RunGameManager.instance.StageSectionMax = sectionNameList.Length;
    }

    protected override void MakeSection()
    {

        int num = stageManager.sectionEndNum;
        Debug.Log("ステージ" + sectionNameList[num] + "を読み込みます");

        GameManager.instance.LoadSceneAddAsync(sectionNameList[num]);

    }
}
