using UnityEngine;

public class CapsuleKirakiraEffect : MonoBehaviour {
    [SerializeField]
    private GameObject nextObject;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Swaps to the next object only when one is assigned; otherwise this object stays visible.
    /// </summary>
    public void NextObjectActive()
    {
        if(nextObject != null)
        {
            gameObject.SetActive(false);
            //カプセルを開ける
            nextObject.SetActive(true);
        }
    }
}
