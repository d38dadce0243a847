/*
 * Cleans up stage pieces as they leave this trigger, chosen by tag. A Section is removed through
 * StageManager, which also counts it as ended. StageObject and Effect objects are destroyed, and a
 * Stage-tagged Fish resets the fish combo.
 */
using UnityEngine;

public class SectionEnd : MonoBehaviour {

    StageManager stageManager;

	// Use this for initialization
	void Start ()
    {
        stageManager = FindObjectOfType<StageManager>();
	}

    void OnTriggerExit2D(Collider2D coll)
    {
        if(coll.tag == "Section")
        {
            stageManager.RemoveSection(coll.GetComponent<StageSection>());
        }

        if(coll.tag == "Stage")
        {
            if(coll.GetComponent<Fish>() != null)
            {
                ScoreManager scoreManager = ScoreManager.instance;
                scoreManager.ResetGetFishCombo();
            }
        }

        if(coll.tag == "StageObject")
        {
            stageManager.RemoveStageObject(coll.GetComponent<StageObject>());
        }

        if(coll.tag == "Effect")
        {
            stageManager.RemoveStageObject(coll.GetComponent<StageObject>());
        }
    }
}
