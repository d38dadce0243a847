/*
 * Overrides the catch: touching any player collider, whatever its category, widens the found
 * NekoBody's search area by extendArea and removes the fish, with no score, sound or group credit.
 */
using UnityEngine;

public class MagnetFish : Fish {

    //磁石魚で伸ばす判定範囲
    [SerializeField]
    private Vector2 extendArea;
    
    //判定あたったら
    public override void HitPlayer(Collider2D coll)
    {
        Debug.Log("磁石おさかなげっと");

        NekoBody playerBody = FindObjectOfType<NekoBody>();
        playerBody.MagnetSearchCollider(extendArea.x , extendArea.y);

        Destroy(gameObject);
    }

}
