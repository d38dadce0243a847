/*
 * Base obstacle. When a player-tagged cat that is not a sub cat and is not already flagged as hit
 * by kawaraban enters its trigger, the cat takes an obstacle hit and this object is destroyed. The
 * flag is read from the tutorial manager during the tutorial run and from the run manager in the
 * end states, and in other states nothing happens. The handler is virtual so that subclasses can
 * replace it.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (GameManager.instance.tutorialState
            == GameManager.TUTORIAL_STATE.TUTORIAL_RUN_GAME)
        {
            if (coll.tag == "Player" && !TutorialRunGameManager.instance.neko.IsKawarabanHit)
            {
                Debug.Log("かわら版が当たりました");
                //ぶつかった
                Neko neko = coll.GetComponent<Neko>();
                // Sub cats pass through without effect.
                if (neko.category != Neko.CATEGORY.SUB)
                {
                    neko.ObstacleHit();
                    
                    Destroy(this.gameObject);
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
