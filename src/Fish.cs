/*
 * Makes a pickup whose collider stays off until it is first rendered; once a MAIN neko's search
 * collider touches it, it drifts toward the run-game neko every frame, except during the run-game
 * tutorial. Touching a player whose category is not SUB destroys it, credits its parent group,
 * plays a sound, spawns an effect and adds moneyNum to the score manager of the current mode.
 * Subclasses override HitPlayer to change what a catch does.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

    Rigidbody2D rigidBody;
    Transform cacheTransform;
    Collider2D collider;
    public int moneyNum = 1;
    public bool isSearch = false;

    void Awake()
    {
        collider = GetComponent<Collider2D>();
        // Turning the collider off in Awake means an off-screen fish can neither be caught nor
        // start homing until OnBecameVisible turns it back on.
        collider.enabled = false;
    }

	// Use this for initialization
	void Start () {

        rigidBody = GetComponent<Rigidbody2D>();
        cacheTransform = GetComponent<Transform>();
	
	}
	
	// Update is called once per frame
	void Update () {
        if(isSearch)
        Homing();
	
	}

    void OnBecameVisible()
    {
        collider.enabled = true;
    }

    void Homing()
    {

        // At speed 13, a 0.02 s frame moves the fish at most 0.26 units, and MoveTowards stops at
        // the target rather than overshooting it.
        float speed = 13;
        float step = Time.deltaTime * speed;

        // During the run-game tutorial the position is never changed, so isSearch has no visible
        // effect there.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            cacheTransform.position = Vector3.MoveTowards(cacheTransform.position, RunGameManager.instance.neko.transform.position, step);
        } 
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "SearchCollider") {

            Transform parent = coll.transform.parent;

            // Only a search collider whose parent carries a MAIN Neko starts homing; the lookup
            // assumes that parent has a Neko component.
            if (parent.GetComponent<Neko>().category == Neko.CATEGORY.MAIN)
            {
                isSearch = true;
            }
        }

        if (coll.tag == "Player")
        {
            HitPlayer(coll);
        }
    }

    public virtual void HitPlayer(Collider2D coll)
    {

        Neko neko = coll.GetComponent<Neko>();

        // Every category except SUB collects the fish, including MAIN.
        if (neko.category != Neko.CATEGORY.SUB)
        {
            FishParent fishParent = GetComponentInParent<FishParent>();
            if(fishParent != null)
            {
                fishParent.AddGet();
            }

            // Destroy is deferred to the end of the frame, so the sound and the effect below still
            // run and can still read transform.position.
            Destroy(gameObject);

            AudioManager.instance.PlaySE("04_get_fish", false);
            MakeGetFishEffect();
        }

    }

    public void MakeGetFishEffect()
    {
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            TutorialRunGameManager.instance.nekoEffect.MakeEffectInstace(TutorialRunGameManager.instance.nekoEffect.GetFishEffect,transform.position);
            TutorialRunGameManager.instance.scoreManager.AddGetFishNum(moneyNum);
        }
        else
        {
            Vector3 pos = transform.position;
            // In the normal run the effect is shifted left by getFishEffectOffsetX, while the
            // tutorial branch uses the fish's exact position.
            pos.x -= RunGameManager.instance.nekoEffect.getFishEffectOffsetX;
            RunGameManager.instance.nekoEffect.MakeEffectInstace(RunGameManager.instance.nekoEffect.GetFishEffect, pos);
            RunGameManager.instance.scoreManager.AddGetFishNum(moneyNum);
        }
    }

}
