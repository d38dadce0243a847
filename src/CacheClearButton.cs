/*
 * Frees unused assets and all loaded asset bundles, empties Unity's download cache, then returns
 * to the Init scene.
 */
using UnityEngine;

public class CacheClearButton : MonoBehaviour {

  public void ClearCache()
  {
    Resources.UnloadUnusedAssets();
    AssetBundleManager.instance.UnloadAllAssetBundle();

    Caching.CleanCache();

    //完了
    Debug.Log("キャッシュを消去しました");

    //バージョン比較をリセットする為にシーンをロード
    GameManager.instance.LoadScene("Init", 0.6f);
  }
}
