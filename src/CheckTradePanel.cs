using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckTradePanel : MonoBehaviour {

    TradeItemPanel tradePanel;
    // Use this for initialization
    void Start () {
        // Takes the trade panel that opened this one, the panel under it in the stack.
        tradePanel = GetComponent<MenuPanel>().prev.GetComponent<TradeItemPanel>();
	}
	
    public void ExecuteTrade()
    {
        tradePanel.ExecuteTrade();
    }
}
