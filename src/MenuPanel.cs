using UnityEngine;

/// <summary>
/// Neighbouring panels, linked in the inspector.
/// </summary>
public class MenuPanel : MonoBehaviour {

    public MenuPanel prev;

    public MenuPanel next;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
