/*
 * Each section registers with StageManager on Start, which places it after the previous one. It
 * then moves left by a tenth of the stage speed every frame.
 */
using UnityEngine;

public class StageSection : MonoBehaviour {

    protected StageManager stageManager;
    protected Transform cacheTransform;

	// Use this for initialization
	protected virtual void Start ()
    {
        cacheTransform = transform;
        stageManager = FindObjectOfType<StageManager>();
        stageManager.AddNewActiveSection(this);
	}
	
	// Update is called once per frame
	void Update () {
        cacheTransform.position += Vector3.left * (stageManager.nowSpeed * 0.1f);
	}

    public static void ConnectSection(StageSection prevSection, StageSection nextSection)
    {
        BoxCollider2D prevCollider = prevSection.GetComponent<BoxCollider2D>();
        BoxCollider2D nextCollider = nextSection.GetComponent<BoxCollider2D>();

        // Butts the sections together. A previous section at x = 10 with width 20 and a next one
        // of width 30 puts the next at 10 + 10 + 15 = 35, at the previous section's height.
        nextSection.transform.position = new Vector2(prevCollider.transform.position.x + prevCollider.size.x * 0.5f + nextCollider.size.x * 0.5f, prevSection.transform.position.y);
    }

    public void PositionInit()
    {
        transform.position = new Vector3(0f, 0f, 0f);
    }
}
