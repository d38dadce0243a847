using UnityEngine;

public class RainbowFish : Fish {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Starts the white-out instead of paying fish; unlike the base class, a SUB cat can trigger it
    /// too.
    /// </summary>
    public override void HitPlayer(Collider2D coll)
    {
        Debug.Log("にじいろげっと");

        RunGameManager.instance.StartWhiteOut();

        Destroy(gameObject);
    
    }

}
