using UnityEngine;
using System;

public class AssetBundleLoadManifestRequest : AssetBundleLoadAssetRequest
{
    public AssetBundleLoadManifestRequest(string bundleName, string assetName, Type type)
        : base(bundleName, assetName, type)
    {}

    /// <summary>
    /// Returns true while loading should continue. Once done, it stores the manifest on
    /// AssetBundleManager and returns false, even when the manifest is null. It also returns false
    /// once the download has failed.
    /// </summary>
    public override bool LoadRequest()
    {
        //ローディング処理
        base.LoadRequest();

        //ロード完了していたらマニフェスト格納
        if (this.request != null && this.request.isDone)
        {
            AssetBundleManager.instance.assetBundleManifest = this.GetAsset<AssetBundleManifest>();
            if (AssetBundleManager.instance.assetBundleManifest != null)
                Debug.Log("AssetBundleManifetstのロードに成功しました");
            return false;    //もうローディングしない
        }

        return string.IsNullOrEmpty(this.downloadError);
    }
}
