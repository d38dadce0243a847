/*
 * Persistent singleton holding the present list, newest first, capped at 99 entries. The first
 * Awake rebuilds the list from keys of the form Present[i]:field. Every add or removal rewrites
 * all entries and the count through SavePresent, as do pause and quit. Writing happens only when
 * GameManager reports TUTORIAL_END.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// プレゼントの個数を管理するクラス
/// プレゼントの上限99件
/// </summary>
public class PresentStock : MonoBehaviour
{
    /// <summary>
    /// シングルトン
    /// </summary>
    static PresentStock _instance = null;
    public static PresentStock instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// プレゼント最大保有数
    /// </summary>
    [SerializeField] const int _hasPresentMax = 99;

    /// <summary>
    /// プレゼント保持件数チェックキー
    /// </summary>
    const string hasPresentCheckKey = "hasPresentNum";

    /// <summary>
    /// 現在持っているプレゼント数
    /// </summary>
    public int hasPresentNum { get; private set; }

    /// <summary>
    /// Set true when the loaded count is nonzero or a present is added, and false when the list
    /// empties.
    /// </summary>
    [NonSerialized] public bool hasPresent = false;

    /// <summary>
    /// Stored count read at startup, used as the bound of the loading loop.
    /// </summary>
    int _hasPresentNum;

    List<PresentData> present;

    void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            //プレゼントの件数とfalseで申し訳ないが、GameManager内からのチェックしかしたくない
            _hasPresentNum = SaveManager.Instance.GetInt(hasPresentCheckKey,0, false);

            //所持数がゼロでないならtrueへ
            if (_hasPresentNum != 0)
            {
                hasPresent = true;
            }

            present = new List<PresentData>();
            
            // Each index is checked before a PresentData is built. The first failing entry ends
            // loading through return, keeping earlier entries and skipping later ones.
            for (int i = 0; i < _hasPresentNum; i++)
            {
                // The default PRESENT_NO_CATEGORY, one past the highest category, marks a missing entry.
                int category = SaveManager.Instance.GetInt("Present[" + i + "]:category",(int)PresentData.CATEGORY.PRESENT_NO_CATEGORY,false);
                int reason = SaveManager.Instance.GetInt("Present[" + i + "]:reason",(int)PresentData.REASON.REASON_ELSE,false);
                int amount = SaveManager.Instance.GetInt("Present[" + i + "]:presentNum",0,false);
                string time = PlayerPrefs.GetString("Present[" + i + "]:presentDate",string.Empty);
                string elseReasonText = string.Empty;
                string equipmentID = string.Empty;

                //今現在存在するプレゼントの最大+1値
                if (category == (int)PresentData.CATEGORY.PRESENT_NO_CATEGORY)
                {
                    return;
                }

                //服のIDがセットされていなかった場合
                if (category == (int)PresentData.CATEGORY.PRESENT_EQUIPMENT)
                {
                    equipmentID = PlayerPrefs.GetString("Present[" + i + "]:equipmentID", string.Empty);
                    if (equipmentID == string.Empty)
                    {
                        Debug.LogError("服の情報が保存されていません");
                        return;
                    }
                }
                
                //その他理由がセットされていなかった場合
                if (reason == (int)PresentData.REASON.REASON_ELSE)
                {
                    elseReasonText = PlayerPrefs.GetString("Present[" + i + "]:reasonElse", string.Empty);
                    // HasKey is checked rather than emptiness, so a saved empty reason text is
                    // accepted.
                    if (!PlayerPrefs.HasKey("Present[" + i + "]:reasonElse"))
                    {
                        Debug.LogError("理由が保存されていません");
                        return;
                    }
                }

                //値がなかった場合
                if (amount == 0)
                {
                    // An amount of 0, also the default for a missing key, stops loading here.
                    return;
                }

                //日付が保存されていなかった場合
                if (time == null)
                {
                    return;
                }

                PresentData pdata = new PresentData();

                pdata.category = (PresentData.CATEGORY)category;
                pdata.reason = (PresentData.REASON)reason;
                pdata.elseReasonText = elseReasonText;
                pdata.equipDictionaryKey = equipmentID;
                pdata.presentNum = amount;
                DateTime presentDate;
                // Unparseable text leaves presentDate at default DateTime. Saving and loading both
                // format with the current culture.
                DateTime.TryParse(time, out presentDate);
                pdata.presentDate = presentDate;
                present.Add(pdata);
            }

        }

        else
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// 指定の場所にあるプレゼントを消す
    /// </summary>
    /// <param name="index"></param>
    public void DestroyPresent(int index)
    {
        // index must lie within 0 to Count-1, as given by a freshly built PresentObject row.
        present.RemoveAt(index);

        //要素が0になったら、hasPresentをfalseにする
        if(present.Count == 0)
        {
            hasPresent = false;
        }

        SavePresent();
    }

    public void AddPresent(PresentData src)
    {
        //上限を超えた時は、一番古いプレゼントを削除しておく
        if (present.Count + 1 > _hasPresentMax)
        {
            // The last element is the oldest. With 99 stored, index 98 is removed and the new
            // present goes to index 0, so the count stays 99.
            present.RemoveAt(present.Count - 1);
        }

        present.Insert(0, src);

        //StaminaManagerとの仕様調整
        if (!hasPresent)
        {
            hasPresent = true;
        }

        SavePresent();
    }

    public void SavePresent()
    {
        // Before TUTORIAL_END nothing is written.
        if(GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            int i = 0;

            // Each entry is written at its current position, so every save rewrites indices 0 to
            // Count-1. The equipment key and reason text are written only for entries that use
            // them.
            foreach (PresentData data in present)
            {
                SaveManager.Instance.SetInt("Present[" + i + "]:category", (int)data.category,false);

                if (data.category == PresentData.CATEGORY.PRESENT_EQUIPMENT)
                {
                    PlayerPrefs.SetString("Present[" + i + "]:equipmentID", data.equipDictionaryKey);
                }
                SaveManager.Instance.SetInt("Present[" + i + "]:reason", (int)data.reason,false);
                if (data.reason == PresentData.REASON.REASON_ELSE)
                {
                    PlayerPrefs.SetString("Present[" + i + "]:reasonElse", data.elseReasonText);
                }
                SaveManager.Instance.SetInt("Present[" + i + "]:presentNum", data.presentNum,false);
                string time = data.presentDate.ToString();
                PlayerPrefs.SetString("Present[" + i + "]:presentDate", time);
                i++;
            }

            //件数を保存
            SaveManager.Instance.SetInt(hasPresentCheckKey,present.Count,false);

            // The count written above tells Awake how many indices to load, and Save then flushes.
            SaveManager.Instance.Save();
        }
    }

    public List<PresentData> GetPresentList()
    {
        if(present!=null)
        {
            // Returns the live list, so callers see and can change the stored order.
            return present;
        }

        Debug.Log("プレゼントが生成されていません");
        return null;
    }

    void OnApplicationPause( bool pauseStatus )
    {
        if(pauseStatus)
        {
            SavePresent();
        }
    }

    void OnApplicationQuit()
    {
        SavePresent();
    }
}
