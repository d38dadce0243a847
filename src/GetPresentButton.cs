using UnityEngine;

public class GetPresentButton : MonoBehaviour {

    private OneGetExplainPanel onegetExplain;

	// Use this for initialization
	void Awake () {
        // The value found is not kept.
        GameObject NoticecanvasObj = GameObject.Find("NoticePanelCanvas");
	}

    public void PushButton()
    {
        PresentObject obj = GetComponentInParent<PresentObject>();

        FindObjectOfType<PanelManager>().MakeOneGetExplainPanel(obj);
    }


    public void SetPresentObject()
    {
        PresentObject obj = GetComponentInParent<PresentObject>();
        onegetExplain.presentObject = obj;
    }

}
