/*
 * Rewarded-ad button. A press shows a Unity Ads video only if the play limit allows it and an ad
 * is ready. Only a fully watched video adds the serialized reward to the present stock, raises the
 * watch count and updates the parent currency panel's count text.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;		//広告用

//=========================
//広告視聴用ボタン
//=========================
public class MovieButton : MonoBehaviour 
{
	private AdvertisementMovieManager adManager;

	private BuyCurrencyPanel currencyPanel;

	[SerializeField]
	private PresentData rewardData;

	private void Awake()
	{
		adManager = AdvertisementMovieManager.instance;
		//テキスト更新用
		currencyPanel = GetComponentInParent<BuyCurrencyPanel>();
		// The reward's date is fixed when this button wakes, not when the ad finishes.
		rewardData.presentDate = DateTime.Now;
	}

	//広告を見たら×個ドーナツをもらえる
	public void PushSeeAdvertiseMovieButton()
	{
		//ドーナツ購入画面がアタッチされてそうにない場合は反応しない
		if(PurchasableCurrencyManager.instance == null)
		{
			return;
		}

		if(!Advertisement.isInitialized)
		{
			// Initialization is only requested here; if no ad is ready yet, the press does
			// nothing.
			adManager.InitUnityAds ();
		}
		//広告視聴の回数が上限に達していたらみれない.
		if (adManager.OKToPlayMovie() == false) 
		{
			return;
		} 
		else if (adManager.IsReady(false))
		{
			//UnityAds広告表示.
			adManager.ShowAdvertisementMovie(CallbackShowAdvertisement,false);
		}
	}

	public  void CallbackShowAdvertisement (ShowResult result)
	{
		switch (result) 
		{
		// Failed and skipped results only log, so no reward or watch count is recorded for them.
		case ShowResult.Failed:
			Debug.Log ("再生失敗");
			break;
		case ShowResult.Skipped:
			Debug.Log ("途中でスキップした");
			break;
		case ShowResult.Finished:
			Debug.Log ("最後まで再生した");
			//プレゼントボックスに送る
			PresentStock.instance.AddPresent (rewardData);

			adManager.IncreaseCountPlayMovie();
			//ドーナツ購入パネルの動画視聴回数をアップデート
			if(currencyPanel != null)
			{
				currencyPanel.UpdateMovieCountText();
			}

			//何個貰えたかの表示
			PanelManager panelManager = FindObjectOfType<PanelManager>();
			panelManager.MakeDonyatsuPanel ();
			break;
		}
	}
}
