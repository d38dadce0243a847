/*
 * Holds the list of PresentData. The first instance survives scene loads and, in Awake, collects
 * every PresentData on itself and its active children; later copies destroy themselves.
 * presentCount is the array's length and is read by ItemPresenter.
 */
using UnityEngine;

public class PresentDataTable : MonoBehaviour {

    /// <summary>
    /// システム用 : シングルトン用メンバー変数
    /// </summary>
    private static PresentDataTable instance = null;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            #region 全プレゼントデータを子オブジェクトから取得

            // 子オブジェクトから全プレゼントデータを取得する
            presentDataTable = GetComponentsInChildren<PresentData>();

            Debug.Log("プレゼントが" + presentCount + "こあります");

            #endregion

        }
        else
        {
            Destroy(gameObject);
        }
    }

    public PresentData[] presentDataTable { get; private set; }

    public int presentCount { get { return presentDataTable.Length; } }
}
