using UnityEngine;
using System.Collections;

public class AssetBundleDownloader : MonoBehaviour {

	/// <summary>
	/// ダウンロードの種類
	/// </summary>
	public enum DownloadType{
		Server, // サーバー
		Streaming, // ローカル
	}

	[SerializeField]
	private string[] downloadAssetBundleList = null; // ダウンロードするAssetBundleのリスト

	[SerializeField]
	private DownloadType type;

	[SerializeField]
	private string _urlToServer = string.Empty; // サーバーのURL


	public string urlToServer{ private set; get; }

	/// <summary>
	/// ダウンロードが完了したかを示すフラグ
	/// </summary>
	public bool isCompletedDownload{ private set; get; }

	/// <summary>
	/// ダウンロードされているかを記録する配列
	/// </summary>
	private bool[] isDownLoadedAssetBundle;

	/// <summary>
	/// ダウンロードした数
	/// </summary>
	private int progressAssetBundleCount = 0;

	void Awake(){
		if (!_urlToServer.EndsWith ("/")) {
			_urlToServer += "/";
		}

		#if UNITY_IOS && !UNITY_EDITOR
		_urlToServer += "iOS/";
		#endif
		#if UNITY_ANDROID && !UNITY_EDITOR
		_urlToServer += "Android/";
		#endif

		urlToServer = _urlToServer;
		isDownLoadedAssetBundle = new bool[ downloadAssetBundleList.Length ];
	}

	/// <summary>
	/// ダウンロードの進捗を取得
	/// </summary>
	/// <value>The get progress loading.</value>
	public float getProgressLoading{
		get{ return (float)progressAssetBundleCount / (float)downloadAssetBundleList.Length; }
	}

	/// <summary>
	/// AssetBundleをダウンロードする
	/// </summary>
	public void DownloadAssetBundle(){
		StartCoroutine (Download ());
	}

	/// <summary>
	/// AssetBundleをダウンロードする
	/// </summary>
	/// <returns>The download.</returns>
	private IEnumerator Download(){
		isCompletedDownload = false;

		// キャッシュができるまで待つ
		while (!Caching.ready) {
			yield return null;
		}

		// マニフェストファイルがダウンロードされていなければ
		if (AssetBundleManager.instance.assetBundleManifest == null) {
			Debug.Log( "マニフェストファイルをダウンロードします" );
			// マニフェストファイルをダウンロードする
			AssetBundleManager.instance.DownloadManifest ( urlToServer );

			// マニフェストファイルのダウンロードが終わるまで待つ
			while ( AssetBundleManager.instance.assetBundleManifest == null ) {
				yield return null;
			}
		}

		Debug.Log( "AssetBundleのダウンロードを開始します" );
		foreach (string bundleName in downloadAssetBundleList) {

			Debug.Log( urlToServer + bundleName + "をダウンロードします" );
			// AssetBundleをダウンロードする
			AssetBundleManager.instance.DownloadAssetBundle( urlToServer, bundleName );

		}

		// AssetBundleのダウンロードが終わるまで待つ
		while (!AssetBundleManager.instance.isCompletedDownloadAssetBundle) {

			for (int i = 0; i < isDownLoadedAssetBundle.Length; ++i) {
				if (!isDownLoadedAssetBundle [i]) {
					string error = string.Empty;
					DownloadedAssetBundle bundle = AssetBundleManager.instance.GetDownloadedAssetBundle (downloadAssetBundleList [i], out error);
					if (bundle != null || !string.IsNullOrEmpty (error)) {
						isDownLoadedAssetBundle [i] = true;
						progressAssetBundleCount++;
					}
				}
			}

			yield return null;
		}

		isCompletedDownload = true;

	}

}
