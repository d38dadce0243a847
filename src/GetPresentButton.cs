/*
 * Button that sits under a PresentObject. PushButton asks the scene's PanelManager to open the
 * one-present explanation panel for its owning present. SetPresentObject instead hands that
 * present to an OneGetExplainPanel already under the NoticePanelCanvas found in Awake.
 */
using UnityEngine;

public class GetPresentButton : MonoBehaviour {

    private OneGetExplainPanel onegetExplain;
    private GameObject NoticecanvasObj;

	// Use this for initialization
	void Awake () {
        // 説明パネルはこのキャンバスの下に作られる
        NoticecanvasObj = GameObject.Find("NoticePanelCanvas");
	}

    public void PushButton()
    {
        PresentObject obj = GetComponentInParent<PresentObject>();

        FindObjectOfType<PanelManager>().MakeOneGetExplainPanel(obj);
    }


    public void SetPresentObject()
    {
        PresentObject obj = GetComponentInParent<PresentObject>();
        onegetExplain = NoticecanvasObj.GetComponentInChildren<OneGetExplainPanel>();
        onegetExplain.presentObject = obj;
    }

}
