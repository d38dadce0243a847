/*
 * Moves a stage object left each frame by the stage speed times its own addSpeed, unless isActive
 * is false. In the tutorial or main-present states the speed comes from StageManager.instance,
 * otherwise from RunGameManager's stage manager.
 */
using UnityEngine;

public class StageObject : MonoBehaviour {

    
    Transform cacheTransform;

    public float addSpeed;
    public bool isActive = true;

	// Use this for initialization
	void Start () {
        isActive = true;
        
        cacheTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME || GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.MAIN_PRESENT)
        {
            if (isActive)
            {
                cacheTransform.position += Vector3.left * (StageManager.instance.nowSpeed * addSpeed);
            }
        }
        else
        {
            if (isActive)
            {
                cacheTransform.position += Vector3.left * (RunGameManager.instance.stageManager.nowSpeed * addSpeed);
            }
        }
	}

    public void SetActive(bool active)
    {
        isActive = active;
    }

    public void EffectAnimetionFinish()
    {
        // Destroys the whole GameObject, not just this component.
        Destroy(this.gameObject);
    }
}
