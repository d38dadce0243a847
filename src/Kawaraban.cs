/*
 * A flying obstacle that either drifts or, in the parabola state, gets one upward push at start so
 * that gravity on its Rigidbody2D bends its path into an arc. Its trigger handler replaces the
 * base one: a player-tagged cat that is not a sub cat and is not already flagged as hit takes an
 * obstacle hit, and then the obstacle is removed.
 */
using UnityEngine;

public class Kawaraban : Obstacle {

    public enum KAWARABAN_STATE
    {
        FLOWING,    //水平移動
        PARABOLA    //放物線
    }

    [SerializeField]
    private KAWARABAN_STATE moveState;

    [SerializeField]
    private float jumpVelocity = 400.0f;

    public Rigidbody2D rigidBody;

    void Awake()
    {
        // Fetched in Awake so that it is ready before Start calls SetParabola.
        this.rigidBody = GetComponent<Rigidbody2D>();
    }

    void Start () {
        if(moveState == KAWARABAN_STATE.PARABOLA)
        {
            SetParabola();
        }
	}
	

	void Update () {
		
	}

    private void SetParabola()
    {
        // This is called only once, from Start, so the cat gets a single push rather than a
        // sustained thrust.
        this.rigidBody.AddForce(Vector2.up * jumpVelocity);
    }

    protected override void OnTriggerEnter2D(Collider2D coll)
    {
        // The cat flag is read from the tutorial manager here and from the run manager below, and
        // the two state checks cannot both hold.
        if (GameManager.instance.tutorialState
            == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            if (coll.tag == "Player" && !TutorialRunGameManager.instance.neko.IsKawarabanHit)
            {
                Debug.Log("かわら版が当たりました");
                //ぶつかった
                Neko neko = coll.GetComponent<Neko>();
                if(neko.category != Neko.CATEGORY.SUB)
                {
                    neko.ObstacleHit();
                    // In the tutorial this removes the parent object and, with it, this one, while
                    // the run branch below removes only this object.
                    Destroy(transform.parent.gameObject);
                }
            }
        }

        if (GameManager.instance.tutorialState
            == GameManager.TUTORIAL_STATE.TUTORIAL_END
            || GameManager.instance.tutorialState
            == GameManager.TUTORIAL_STATE.FREERUN_END)
        {
            if (coll.tag == "Player" && !RunGameManager.instance.neko.IsKawarabanHit)
            {
                Debug.Log("かわら版が当たりました");
                //ぶつかった
                Neko neko = coll.GetComponent<Neko>();
                if (neko.category != Neko.CATEGORY.SUB)
                {
                    neko.ObstacleHit();
                    
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
