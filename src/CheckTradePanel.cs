using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckTradePanel : MonoBehaviour {

    TradeItemPanel tradePanel;
    // Use this for initialization
    void Start () {
        // Takes the first TradeItemPanel in the scene, so more than one open would make the target
        // ambiguous.
        tradePanel = GameObject.FindObjectOfType<TradeItemPanel>();
	}
	
    public void ExecuteTrade()
    {
        tradePanel.ExecuteTrade();
    }
}
