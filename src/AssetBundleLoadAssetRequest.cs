/*
 * Polls for a named bundle and, once the bundle and its dependencies are downloaded, starts an
 * async load of one asset of the given type. LoadRequest is the polling step that
 * AssetBundleManager.CheckLoading calls each frame. Returning true keeps the request in its list;
 * returning false drops it, either because loading has started or because the download failed.
 * IsDone and GetAsset then report completion and the loaded asset.
 */
using UnityEngine;

/// <summary>
/// AssetBundleからアセットを非同期で読み込むリクエスト
/// </summary>
public class AssetBundleLoadAssetRequest : AssetBundleLoadRequestBase {

	protected System.Type type;
	protected AssetBundleRequest request;
	protected string bundleName = string.Empty;
	protected string assetName = string.Empty;
	protected string downloadError = string.Empty;

	public AssetBundleLoadAssetRequest( string bundleName, string assetName, System.Type type ){
		this.bundleName = bundleName;
		this.assetName = assetName;
		this.type = type;
	}

	/// <summary>
	/// AssetBundleがダウンロード済みであればアセットの読み込みを開始する
	/// </summary>
	/// <returns><c>true</c> まだ待機が必要な場合（ダウンロードでエラーが出ていたら<c>false</c>）</returns>
	public override bool LoadRequest(){
		if (request != null) {
			return false;
		}

		DownloadedAssetBundle bundle = AssetBundleManager.instance.GetDownloadedAssetBundle (bundleName, out downloadError);
		if (bundle != null) {
			request = bundle.assetBundle.LoadAssetAsync (assetName, type);
			return false;
		}

		// True while the bundle is still downloading; a recorded error gives false, and IsDone
		// then reports done with no asset.
		return string.IsNullOrEmpty (downloadError);
	}

	/// <summary>
	/// 読み込みが終わったかを返す
	/// </summary>
	public override bool IsDone(){
		// ダウンロードでエラーが出ていたら終了扱いにする
		if (request == null && !string.IsNullOrEmpty (downloadError)) {
			Debug.LogError ("downloadError" + downloadError);
			return true;
		}

		return request != null && request.isDone;
	}

	/// <summary>
	/// 読み込んだアセットを返す（読み込みが終わっていなければnull）
	/// </summary>
	public override T GetAsset<T>(){
		return IsDone () && request != null ? request.asset as T : null;
	}
}
