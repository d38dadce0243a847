/*
 * Opens the trade panel when the player's purchasable currency covers RequiredDonyatubouNum, and
 * otherwise opens the purchase panel.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class HeartTradeButton : MonoBehaviour 
{
	public int RequiredDonyatubouNum;

	public GameObject tradePanel;
	public GameObject purchasePanel;
 
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	//ドーナツとのトレードに必要なドーナツの個数を確認
	public void CheckDonyatubouTrade()
	{
		// The two checks are complementary, so exactly one panel is activated. E.g. holding 5 with
		// 5 required opens the trade panel.
		if(PurchasableCurrencyManager.instance.currencyCount >= RequiredDonyatubouNum)
		{
			tradePanel.SetActive(true);
		}
		
		if(PurchasableCurrencyManager.instance.currencyCount < RequiredDonyatubouNum)
		{
			purchasePanel.SetActive(true);
		}
	}
}
