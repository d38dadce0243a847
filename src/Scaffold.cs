/*
 * Lets the player pass through a platform. While a Player-tagged collider stays in its trigger,
 * Update keeps the BoxCollider2D disabled, and it re-enables the collider after the player exits.
 */
using UnityEngine;

public class Scaffold : MonoBehaviour {

    bool setOff = false;

    BoxCollider2D colliderOfScaffold;

	// Use this for initialization
	void Start () {
        colliderOfScaffold = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {

        if (setOff == true)
        {
            colliderOfScaffold.enabled = false;
        }
        else
        {
            colliderOfScaffold.enabled = true;
        }
	}

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            setOff = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            setOff = false;
        }
    }
}
