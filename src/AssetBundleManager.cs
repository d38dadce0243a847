using UnityEngine;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour {

	private static AssetBundleManager _instance = null;

	/// <summary>
	/// マニフェストファイルのデータ
	/// </summary>
	public AssetBundleManifest assetBundleManifest { set; get; }

	/// <summary>
	/// ダウンロードされているAssetBundle一覧
	/// </summary>
	private Dictionary<string, DownloadedAssetBundle> downloadedAssetBundleDic;
	/// <summary>
	/// 現在ダウンロード中のAssetBundle一覧
	/// </summary>
	private Dictionary<string, WWW> downloadingWWWDic;
	/// <summary>
	/// ダウンロード中にエラーが出たAssetBundle一覧
	/// </summary>
	private Dictionary<string, string> downloadingErrorDic;
	/// <summary>
	/// AssetBundleの依存ファイル一覧
	/// </summary>
	private Dictionary<string, string[]> dependencies;
	/// <summary>
	/// ロード中のAssetBundle一覧
	/// </summary>
	private List<AssetBundleLoadRequestBase> inProgressList;

	// debug
	private int progressListMax = 0;
	private int downloadingWWWMax = 0;

	/// <summary>
	/// ダウンロードが終了しているかを示すフラグ
	/// </summary>
	public bool isCompletedDownloadAssetBundle{
		get{ return downloadingWWWDic.Count == 0; }
	}

	/// <summary>
	/// ロードが終了しているかを示すフラグ
	/// </summary>
	public bool isCompletedLoadAsset{
		get{ return inProgressList.Count == 0; }
	}

	/// <summary>
	/// AssetBundle読み込み中にエラーが発生したかどうかを示すフラグ
	/// </summary>
	public bool isDownloadError
	{
		get{ return downloadingErrorDic.Count != 0; }
	}

	public static AssetBundleManager instance {
		get{ return _instance; }
	}

	void Awake(){
		if( _instance == null ){
			_instance = this;
			GameObject.DontDestroyOnLoad( this.gameObject );
			downloadedAssetBundleDic = new Dictionary<string, DownloadedAssetBundle> ();
			downloadingWWWDic = new Dictionary<string, WWW> ();
			downloadingErrorDic = new Dictionary<string, string> ();
			dependencies = new Dictionary<string, string[]> ();

			inProgressList = new List<AssetBundleLoadRequestBase> ();
		}

		else{
			Destroy( this.gameObject );
		}
	}

	/// <summary>
	/// マニフェストをダウンロードする
	/// </summary>
	/// <returns>The manifest.</returns>
	public AssetBundleLoadManifestRequest DownloadManifest( string url ){
		AssetBundleLoadManifestRequest request = null;

		string bundleName = string.Empty;
		#if UNITY_ANDROID && !UNITY_EDITOR
		bundleName = "Android";
		#elif UNITY_IOS && !UNITY_EDITOR
		bundleName = "iOS";
		#endif

		DownloadAssetBundleOrManifest( url, bundleName, true );
		request = new AssetBundleLoadManifestRequest(bundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
		inProgressList.Add (request);
		return request;
	}

	/// <summary>
	/// AssetBundleを非同期でダウンロードする（AssetBundleがダウンロード済みだった場合、AssetBundleのアセットも読み込む）
	/// </summary>
	/// <returns>The asset from asset bundle async.</returns>
	/// <param name="bundleName">Bundle name.</param>
	/// <param name="assetName">Asset name.</param>
	/// <param name="type">Type.</param>
	public AssetBundleLoadRequestBase LoadAssetFromAssetBundleAsync( string url, string assetBundleName, string assetName, System.Type type ){
		AssetBundleLoadRequestBase request = null;

		// AssetBundleをダウンロードする
		DownloadAssetBundle( url, assetBundleName );

		request = new AssetBundleLoadAssetRequest (assetBundleName, assetName, type);
		inProgressList.Add (request);
		return request;
	}

	/// <summary>
	/// アセットを取得する
	/// </summary>
	/// <returns>The asset.</returns>
	/// <param name="bundleName">Bundle name.</param>
	/// <param name="assetName">Asset name.</param>
	/// <param name="type">Type.</param>
	public Object LoadAsset( string assetBundleName, string assetName ){
		string error;
		DownloadedAssetBundle assetBundle = GetDownloadedAssetBundle (assetBundleName, out error);
		if (assetBundle == null) {
			return null;
		}

		return assetBundle.assetBundle.LoadAsset (assetName);
	}

	/// <summary>
	/// ダウンロード済みかを返す
	/// </summary>
	/// <returns>The downloaded asset bundle.</returns>
	/// <param name="assetBundleName">Asset bundle name.</param>
	/// <param name="error">Error.</param>
	public DownloadedAssetBundle GetDownloadedAssetBundle(string assetBundleName, out string error){
		
		// エラーがないかを調べる
		if (downloadingErrorDic.TryGetValue (assetBundleName, out error)) {
			Debug.LogError (assetBundleName + " error: " + error);
			return null;
		}

		// AssetBundleがダウンロードされているかを調べる
		DownloadedAssetBundle bundle = null;
		if (!downloadedAssetBundleDic.TryGetValue (assetBundleName, out bundle)) {
			return null;
		}

		// 依存ファイルがあるか
		string[] dependencies = null;
		if (!this.dependencies.TryGetValue (assetBundleName, out dependencies)) {
			// なければ、ここで終わり
			return bundle;
		}
		// 依存ファイルも調べる
		foreach (var dependency in dependencies) {
			// 依存ファイル中にエラーがないかを調べる
			if (downloadingErrorDic.TryGetValue (dependency, out error)) {
				Debug.LogError ("依存ファイルのダウンロードに失敗しています");
				return null;
			}
			// ダウンロードされているかを調べる
			DownloadedAssetBundle dependentBundle = null;
			downloadedAssetBundleDic.TryGetValue (dependency, out dependentBundle);
			if (dependentBundle == null) {
				return null;
			}
		}

		return bundle;
	}

	/// <summary>
	/// バンドルもしくはアセットバンドルマニフェストをダウンロードする
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	/// <param name="isDownloadingAssetBundleManifest">If set to <c>true</c> is downloading asset bundle manifest.</param>
	private bool DownloadAssetBundleOrManifest(string url, string assetBundleName, bool isDownloadingAssetBundleManifest ){
		
		// ダウンロードされていなければ、AssetBundleをダウンロードする
		DownloadedAssetBundle downloadedAssetBundle = null;
		downloadedAssetBundleDic.TryGetValue (assetBundleName, out downloadedAssetBundle);
		if (downloadedAssetBundle != null) {
			Debug.Log (assetBundleName + "はすでにダウンロード済みです");
			downloadedAssetBundle.refCount++;
			return true;
		}

		// すでにダウンロード中であれば
		if (downloadingWWWDic.ContainsKey (assetBundleName)) {
			return true;
		}

		WWW download = null;

		// マニフェストファイルをダウンロードしているかを調べる
		if (isDownloadingAssetBundleManifest) {
			download = new WWW (url + assetBundleName);

			if( !string.IsNullOrEmpty( download.error ) ){
				Debug.Log ( download.error );
				Instantiate( Resources.Load<GameObject>( "ErrorCanvas" ) );
				return false;
			}
		} else {
			if (assetBundleManifest == null) {
				Debug.LogError ("マニフェストファイルがダウンロードされていません");
				return true;
			}
			Debug.Log ("Start to load " + assetBundleName + " : " + assetBundleManifest.GetAssetBundleHash(assetBundleName));

			download = WWW.LoadFromCacheOrDownload (url + assetBundleName, assetBundleManifest.GetAssetBundleHash (assetBundleName));
		}

		// 前回のエラーを消してからダウンロードし直す
		downloadingErrorDic.Remove (assetBundleName);
		downloadingWWWDic.Add (assetBundleName, download);

		return false;
	}

	/// <summary>
	/// AssetBundleをダウンロードする
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	public void DownloadAssetBundle( string url, string assetBundleName ){
		// バンドルをダウンロードする
		bool isDownloaded = DownloadAssetBundleOrManifest (url, assetBundleName, false);
		if (!isDownloaded) {
			// AssetBundleの依存ファイルとマニフェストファイルをダウンロードする
			DownloadDependencies( url, assetBundleName );
		}
	}

	/// <summary>
	/// AssetBundleの依存ファイルをダウンロードする
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	private void DownloadDependencies( string url, string assetBundleName ){

		if (assetBundleManifest == null) {
			Debug.LogError("マニフェストファイルがダウンロードされていません");
			return;
		}
		// 依存ファイル一覧を取得
		string[] dependencies = assetBundleManifest.GetAllDependencies (assetBundleName);
		// 依存ファイル一覧がなければ終了
		if (dependencies.Length == 0) {
			Debug.Log ("依存ファイルはありません");
			return;
		}
		// 依存ファイル記録用の配列に代入
		this.dependencies [assetBundleName] = dependencies;
		// 依存ファイルをダウンロード
		foreach (var dependency in dependencies) {
			DownloadAssetBundleOrManifest( url, dependency, false );
		}
		return;
	}

	/// <summary>
	/// AssetBundleをアンロードする
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	private void UnloadAssetBundle(string assetBundleName)
	{
		string error = string.Empty;
		DownloadedAssetBundle downloadedAssetBundle = GetDownloadedAssetBundle (assetBundleName, out error);
		if (downloadedAssetBundle == null) {
			Debug.Log (assetBundleName + "はダウンロードされていません");
			return;
		}

		if (--downloadedAssetBundle.refCount == 0) {
			Debug.Log (assetBundleName + "をアンロードします");
			downloadedAssetBundle.assetBundle.Unload (false);
			downloadedAssetBundleDic.Remove (assetBundleName);
		}
	}

	/// <summary>
	/// すべてのAssetBundleをアンロードする
	/// </summary>
	public void UnloadAllAssetBundle()
	{
		foreach (var entry in downloadedAssetBundleDic) {
			Debug.Log (entry.Key + "をアンロードします");
			entry.Value.assetBundle.Unload (false);
		}
		downloadedAssetBundleDic.Clear ();
		dependencies.Clear ();
	}

	/// <summary>
	/// AssetBundleと依存ファイルをアンロードする
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	public void UnloadAssetBundleAndDependence(string assetBundleName)
	{
		UnloadAssetBundle (assetBundleName);
		UnloadDependencies (assetBundleName);
	}

	/// <summary>
	/// 依存ファイルをアンロードする
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	private void UnloadDependencies(string assetBundleName)
	{
		// 依存ファイル一覧を取得
		string[] dependencies = null;
		if( !this.dependencies.TryGetValue (assetBundleName, out dependencies) ){
			return;
		}
		// アンロードする
		foreach (var dependency in dependencies) {
			UnloadAssetBundle ( dependency );
		}
		// 依存ファイルのキーを削除
		this.dependencies.Remove (assetBundleName);
	}

	void Update(){
		CheckDownloading ();
		CheckLoading ();
	}

	/// <summary>
	/// ダウンロードが終わったか確認する
	/// </summary>
	private void CheckDownloading(){
		List<string> completedAssetBundleList = new List<string>();

		// ダウンロード中のアセットバンドルリストを回して、ダウンロード終了チェックを行う
		foreach (var entry in downloadingWWWDic) {
			var www = entry.Value;

			// エラーがあったら、エラー用の配列に追加してダウンロード中の配列から削除する
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.LogError (www.url + "のダウンロードに失敗しました");
				Debug.LogError ("error : " + www.error);
				Instantiate( Resources.Load<GameObject>( "ErrorCanvas" ) );
				downloadingErrorDic.Add (entry.Key, www.error);
				completedAssetBundleList.Add (entry.Key);
				continue;
			}

			if (www.isDone) {
				Debug.Log (www.url + "のダウンロードに成功しました");
				// ダウンロードが終わっていたらダウンロード済みの配列に追加してダウンロード中の配列から削除する
				DownloadedAssetBundle bundle = new DownloadedAssetBundle (www.assetBundle);
				downloadedAssetBundleDic.Add (entry.Key, bundle);
				completedAssetBundleList.Add (entry.Key);
			}
		}

		foreach( var entry in completedAssetBundleList ){
			WWW www = downloadingWWWDic [entry];
			downloadingWWWDic.Remove (entry);
			www.Dispose ();
		}
	}

	/// <summary>
	/// Assetのロードが済んでいるかをチェックする
	/// </summary>
	private void CheckLoading(){
		var removeList = new List<int>();

		if (progressListMax < inProgressList.Count) {
			progressListMax = inProgressList.Count;
		}

		for(int i = 0; i < inProgressList.Count; i++)
		{
			if (!inProgressList[i].LoadRequest())
			{
				removeList.Add(i);
			}
		}
		for (int i = removeList.Count - 1; i >= 0; i--) {
			inProgressList.RemoveAt (removeList[i]);
		}
	}

	/// <summary>
	/// AssetBundleがダウンロード済みかを取得する
	/// </summary>
	/// <returns><c>true</c> if this instance is downloaded the specified bundleName; otherwise, <c>false</c>.</returns>
	/// <param name="bundleName">Bundle name.</param>
	public bool IsDownloaded(string bundleName)
	{
		string error;
		return (GetDownloadedAssetBundle (bundleName, out error) != null);
	}
}

/// <summary>
/// ダウンロード済みのAssetBundleの情報
/// </summary>
public class DownloadedAssetBundle
{
	/// <summary>
	/// ダウンロード済みのAssetBundle
	/// </summary>
	/// <value>The asset bundle.</value>
	public AssetBundle assetBundle { get; set; }
	/// <summary>
	/// AssetBundleの参照数
	/// </summary>
	/// <value>The reference count.</value>
	public int refCount { get; set; }
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="assetBundle">Asset bundle.</param>
	public DownloadedAssetBundle(AssetBundle assetBundle)
	{
		this.assetBundle = assetBundle;
		this.refCount = 1;
	}
}
