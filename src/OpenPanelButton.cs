/*
 * Forwards UI button presses to the scene's PanelManager, found at Start, to build a normal, trade
 * or notice panel from the assigned prefab, or to destroy the current panel.
 */
using UnityEngine;

public class OpenPanelButton : MonoBehaviour {

	[SerializeField]
	private GameObject nextMakePanelPrefab;

	private PanelManager panelManager;

	// Use this for initialization
	void Start () {
		panelManager = FindObjectOfType<PanelManager> ();
	}
	
	public void CallMakePanel() {
		panelManager.MakePanel (nextMakePanelPrefab);
	}

	public void CallMakeTradePanel() {
		panelManager.MakeTradePanel (nextMakePanelPrefab);
	}

    public void CallMakeNoticePanel()
    {
        panelManager.MakeNoticePanel(nextMakePanelPrefab);
    }

	public void CallDestroyPanel () {
		panelManager.destroyPanel ();
	}

}
